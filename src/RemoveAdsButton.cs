/*
 * Remove-ads button that destroys itself once ads are removed. This happens at Awake if ads are
 * already removed, or else on a purchase event for "remove_ads". A click starts that purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using Pelnelin;

public class RemoveAdsButton : MonoBehaviour
{
    private void Awake()
    {
        if (AdmobSDKManager.AdsRemoved)
        {
            Destroy(gameObject);
        }
        else
        {
            GetComponent<Button>().onClick.AddListener(OnButtonClicked);
        }
    }

    private void OnButtonClicked()
    {
        UnitySingleton<IAPManager>.Instance.BuyProduct("remove_ads");
    }

    private void OnEnable()
    {
        // The handler is subscribed only while the button is enabled, so the static event drops it
        // before the object goes away.
        IAPManager.ProductPurchased += OnProductPurchased;
    }

    private void OnDisable()
    {
        IAPManager.ProductPurchased -= OnProductPurchased;
    }

    private void OnProductPurchased(string productId)
    {
        if (productId == "remove_ads")
        {
            Destroy(gameObject);
        }
    }
}
