// Stand-in for Unity IAP (UnityEngine.Purchasing; no billing service is on this machine): a store that
// answers unpaid. Every purchase fails unless a test's own call has set StoreStandIn.Pays, and no
// product has a price (its price text is empty). The store initializes at once.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// Stand-in only (Unity IAP has no such class): false unless a test sets it, so purchases fail.
	/// </summary>
	public static class StoreStandIn
	{
		public static bool Pays { get; set; }
	}

	public enum ProductType { Consumable, NonConsumable }

	public enum PurchaseProcessingResult { Complete }

	public enum PurchaseFailureReason { PaymentDeclined, ProductUnavailable }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}

	public class ProductDefinition
	{
		public string id;
	}

	public class ProductMetadata
	{
		public string localizedPriceString = "";
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata = new ProductMetadata();
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();

		/// <summary>
		/// Null for an id the store does not sell.
		/// </summary>
		public Product WithID(string id)
		{
			return all.Find(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance()
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			definitions.Add(new ProductDefinition { id = id });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var controller = new StoreController { listener = listener };
			foreach (var definition in builder.definitions)
				controller.products.all.Add(new Product { definition = definition });
			listener.OnInitialized(controller);
		}

		private class StoreController : IStoreController
		{
			public IStoreListener listener;
			public ProductCollection products { get; } = new ProductCollection();

			public void InitiatePurchase(string productId)
			{
				var product = products.WithID(productId);
				if (product == null)
					listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
				else if (!StoreStandIn.Pays)
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				else
					listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			}
		}
	}
}
