// Stand-in for Unity IAP (UnityEngine.Purchasing and .Security): the store knows the builder's
// products and, on the frame after a purchase starts, declines it as unpaid; only a test's call to
// UnityPurchasing.PayNextPurchase() makes the next purchase pay, with a receipt the validator accepts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Security;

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

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
	}

	public enum FakeStoreUIMode
	{
		Default,
		StandardUser,
		DeveloperUser
	}

	public static class AppleAppStore
	{
		public const string Name = "AppleAppStore";
	}

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	public class ProductDefinition
	{
		public readonly string id;
		public readonly ProductType type;

		public ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			this.type = type;
		}
	}

	public class ProductMetadata
	{
		public string localizedTitle;
		public string localizedDescription = "";
		public string isoCurrencyCode = "USD";
		public decimal localizedPrice = 0.99m;
		public string localizedPriceString = "$0.99";
	}

	public class Product
	{
		public readonly ProductDefinition definition;
		public readonly ProductMetadata metadata;
		/// <summary>
		/// Always true here; in Unity IAP it tells whether the store offered the product.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
		public string receipt { get; internal set; }

		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
			// The title is the product id and the price a fixed USD 0.99; Unity IAP takes the
			// metadata from the store.
			metadata = new ProductMetadata { localizedTitle = definition.id };
		}
	}

	public class ProductCollection
	{
		public readonly Product[] all;

		internal ProductCollection(Product[] all)
		{
			this.all = all;
		}
	}

	public class PurchaseEventArgs
	{
		public readonly Product purchasedProduct;

		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}

	/// <summary>Store ids of one product, one per store name.</summary>
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly List<KeyValuePair<string, string>> ids = new List<KeyValuePair<string, string>>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
			{
				ids.Add(new KeyValuePair<string, string>(store, id));
			}
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return ids.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public interface IStoreConfiguration
	{
	}

	public interface IMicrosoftConfiguration : IStoreConfiguration
	{
		bool useMockBillingSystem { get; set; }
	}

	public interface IGooglePlayConfiguration : IStoreConfiguration
	{
		void SetPublicKey(string key);
	}

	public interface IAmazonConfiguration : IStoreConfiguration
	{
		void WriteSandboxJSON(HashSet<ProductDefinition> products);
	}

	public interface IStoreExtension
	{
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RegisterPurchaseDeferredListener(Action<Product> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product item, PurchaseFailureReason r);
	}

	public class StandardPurchasingModule
	{
		public FakeStoreUIMode useFakeStoreUIMode;

		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		public readonly HashSet<ProductDefinition> products = new HashSet<ProductDefinition>();
		internal readonly List<ProductDefinition> inOrder = new List<ProductDefinition>();
		readonly StoreSettings settings = new StoreSettings();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public T Configure<T>() where T : IStoreConfiguration
		{
			return (T)(object)settings;
		}

		/// <summary>
		/// The storeIDs argument is ignored.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			ProductDefinition definition = new ProductDefinition(id, type);
			products.Add(definition);
			inOrder.Add(definition);
			return this;
		}

		/// <summary>The store-specific settings; the store here needs none of them.</summary>
		class StoreSettings : IMicrosoftConfiguration, IGooglePlayConfiguration, IAmazonConfiguration
		{
			public bool useMockBillingSystem { get; set; }
			/// <summary>
			/// Both settings are dropped; Unity IAP's Amazon configuration writes a sandbox JSON
			/// file.
			/// </summary>
			public void SetPublicKey(string key) { }
			public void WriteSandboxJSON(HashSet<ProductDefinition> products) { }
		}
	}

	public static class UnityPurchasing
	{
		static bool payNext;
		static int transactions;
		// A store answers a purchase later, not inside InitiatePurchase: the outcome comes on the next frame.
		static readonly List<Action> answers = new List<Action>();

		static UnityPurchasing()
		{
			Engine.frameStarted += () =>
			{
				Action[] due = answers.ToArray();
				answers.Clear();
				foreach (Action a in due)
				{
					try { a(); }
					catch (Exception e) { Engine.LogException(e); }
				}
			};
		}
		internal static readonly Dictionary<string, IPurchaseReceipt> paidReceipts = new Dictionary<string, IPurchaseReceipt>();

		/// <summary>For tests only: the next purchase is paid instead of declined.</summary>
		public static void PayNextPurchase()
		{
			payNext = true;
		}

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store(listener, builder.inOrder.Select(d => new Product(d)).ToArray());
			Debug.Log("IAP: initialized with " + store.products.all.Length + " products");
			// The listener hears back before Initialize returns, even with no products; Unity IAP
			// answers later and, with no products, calls OnInitializeFailed.
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IStoreListener listener;
			public ProductCollection products { get; private set; }

			public Store(IStoreListener listener, Product[] all)
			{
				this.listener = listener;
				products = new ProductCollection(all);
			}

			public T GetExtension<T>() where T : IStoreExtension
			{
				return (T)(object)this;
			}

			/// <summary>
			/// The callback is dropped, so no purchase is ever reported as deferred.
			/// </summary>
			public void RegisterPurchaseDeferredListener(Action<Product> callback)
			{
			}

			public void InitiatePurchase(string productId)
			{
				answers.Add(() => Answer(productId));
			}

			void Answer(string productId)
			{
				Product product = products.all.FirstOrDefault(p => p.definition.id == productId);
				if (product == null)
				{
					Debug.Log("IAP: unknown product " + productId);
					listener.OnPurchaseFailed(new Product(new ProductDefinition(productId, ProductType.Consumable)), PurchaseFailureReason.ProductUnavailable);
					return;
				}
				if (!payNext)
				{
					Debug.Log("IAP: purchase of " + productId + " declined, unpaid");
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					return;
				}
				payNext = false;
				transactions++;
				string transactionID = "T" + transactions;
				product.receipt = "paid " + productId + " " + transactionID;
				paidReceipts[product.receipt] = new Receipt { productID = productId, purchaseDate = DateTime.Now, transactionID = transactionID };
				Debug.Log("IAP: purchase of " + productId + " paid, receipt " + product.receipt);
				// A Pending result is only logged; Unity IAP keeps such a purchase open and
				// delivers it again until it is confirmed.
				PurchaseProcessingResult result = listener.ProcessPurchase(new PurchaseEventArgs(product));
				Debug.Log("IAP: purchase of " + productId + " processed: " + result);
			}
		}

		class Receipt : IPurchaseReceipt
		{
			public string productID { get; set; }
			public DateTime purchaseDate { get; set; }
			public string transactionID { get; set; }
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	public interface IPurchaseReceipt
	{
		string productID { get; }
		DateTime purchaseDate { get; }
		string transactionID { get; }
	}

	public class IAPSecurityException : Exception
	{
	}

	public static class GooglePlayTangle
	{
		public static byte[] Data() { return new byte[0]; }
	}

	public static class AppleTangle
	{
		public static byte[] Data() { return new byte[0]; }
	}

	/// <summary>Accepts only the receipts of purchases this store was paid for.</summary>
	public class CrossPlatformValidator
	{
		/// <summary>
		/// The keys and bundle id are ignored; Validate only looks the receipt string up among this
		/// store's paid receipts, where Unity IAP parses the receipt and checks its signature.
		/// </summary>
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
		{
		}

		public IPurchaseReceipt[] Validate(string unityIAPReceipt)
		{
			IPurchaseReceipt receipt;
			if (unityIAPReceipt == null || !UnityPurchasing.paidReceipts.TryGetValue(unityIAPReceipt, out receipt))
			{
				Debug.Log("IAP: receipt rejected: " + unityIAPReceipt);
				throw new IAPSecurityException();
			}
			return new[] { receipt };
		}
	}
}
