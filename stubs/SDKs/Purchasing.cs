// Stand-in for the billing SDK (UnityEngine.Purchasing): the store that Initialize builds from the
// added products. It answers every purchase unpaid (OnPurchaseFailed with PaymentDeclined); only a
// test's own call to StoreStandIn.ApprovePurchases makes it approve and call ProcessPurchase.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
	}

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		ExistingPurchasePending,
		ProductUnavailable,
		SignatureInvalid,
		UserCancelled,
		PaymentDeclined,
		DuplicateTransaction,
		Unknown
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension
	{
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	public static class AppleAppStore
	{
		public const string Name = "AppleAppStore";
	}

	// Store-specific ids: { id, store name }.
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		Dictionary<string, string> byStore = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
				byStore[store] = id;
		}

		internal string For(string store, string fallback)
		{
			return byStore.TryGetValue(store, out string id) ? id : fallback;
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return byStore.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal List<Product> products = new List<Product>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			string price;
			StoreStandIn.prices.TryGetValue(id, out price);
			products.Add(new Product
			{
				definition = new ProductDefinition { id = id, type = type, storeSpecificId = storeIDs.For(GooglePlay.Name, id) },
				metadata = new ProductMetadata { localizedPriceString = price ?? "" },
				availableToPurchase = true
			});
			return this;
		}
	}

	public class ProductDefinition
	{
		public string id;
		public string storeSpecificId;
		public ProductType type;
	}

	public class ProductMetadata
	{
		public string localizedPriceString;
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;
		public bool availableToPurchase;
	}

	public class ProductCollection
	{
		public Product[] all;

		public Product WithID(string id)
		{
			return all.FirstOrDefault(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public static class UnityPurchasing
	{
		/// <summary>
		/// This stub calls OnInitialized at once, inside Initialize, with one object serving as
		/// both controller and extension provider; Unity IAP reports initialization later,
		/// asynchronously.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store { listener = listener, products = new ProductCollection { all = builder.products.ToArray() } };
			Debug.Log("Purchasing: store ready with " + store.products.all.Length + " products");
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			internal IStoreListener listener;

			public ProductCollection products { get; internal set; }

			/// <summary>
			/// Unlike Unity IAP, this asks no store. The purchase fails at once with
			/// PaymentDeclined unless StoreStandIn.ApprovePurchases(true) was called, and the
			/// result of ProcessPurchase is ignored, so returning Pending keeps nothing for later.
			/// </summary>
			public void InitiatePurchase(Product product)
			{
				Debug.Log("Purchasing: " + product.definition.id + (StoreStandIn.approvesPurchases ? " approved" : " declined"));
				if (StoreStandIn.approvesPurchases)
					listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				else
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}

			public T GetExtension<T>() where T : IStoreExtension
			{
				return (T)(object)this;
			}

			// Nothing was bought before, so there is nothing to restore.
			public void RestoreTransactions(Action<bool> callback)
			{
				// Reports success at once without contacting any store.
				callback(true);
			}
		}
	}

	// Not the SDK's API: what the stand-in store holds, for tests.
	public static class StoreStandIn
	{
		internal static Dictionary<string, string> prices = new Dictionary<string, string>();
		internal static bool approvesPurchases;

		public static void SetPrice(string productId, string localizedPrice)
		{
			prices[productId] = localizedPrice;
		}

		public static void ApprovePurchases(bool approve)
		{
			approvesPurchases = approve;
		}

		internal static void Reset()
		{
			prices.Clear();
			approvesPurchases = false;
		}
	}
}
