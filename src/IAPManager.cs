using System;
using System.Collections.Generic;
using Pelnelin;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases through Unity IAP. A completed purchase is granted and saved before
/// ProductPurchased is raised; a failed one grants nothing.
/// </summary>
public class IAPManager : UnitySingleton<IAPManager>, IStoreListener
{
    private const string RemoveAds = "remove_ads";

    /// <summary>
    /// Coins granted by each pack, as CoinStorePopup labels them.
    /// </summary>
    private static readonly Dictionary<string, int> CoinPacks = new Dictionary<string, int>
    {
        { "coin_pack_1", 100 }, { "coin_pack_2", 200 }, { "coin_pack_3", 500 }
    };

    /// <summary>
    /// Raised with the product id after a purchase is granted.
    /// </summary>
    public static event Action<string> ProductPurchased;

    private IStoreController storeController;

    private void Awake()
    {
        var builder = ConfigurationBuilder.Instance();
        builder.AddProduct(RemoveAds, ProductType.NonConsumable);
        foreach (var coinPack in CoinPacks.Keys)
            builder.AddProduct(coinPack, ProductType.Consumable);

        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyProduct(string productId)
    {
        storeController.InitiatePurchase(productId);
    }

    /// <summary>
    /// The store's localized price text; empty when the store gives none.
    /// </summary>
    public string GetProductPrice(string productId)
    {
        var product = storeController.products.WithID(productId);
        return product != null ? product.metadata.localizedPriceString : "";
    }

    public void OnInitialized(IStoreController controller)
    {
        storeController = controller;
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        var productId = e.purchasedProduct.definition.id;
        if (productId == RemoveAds)
            AdmobSDKManager.AdsRemoved = true;
        else if (CoinPacks.TryGetValue(productId, out var coins))
            CurrencyManager.CoinNumber += coins;

        DalDataManager.Save();
        ProductPurchased?.Invoke(productId);
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log($"Purchase of {product?.definition.id} failed: {reason}");
    }
}
