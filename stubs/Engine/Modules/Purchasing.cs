// Stand-in for Unity IAP (UnityEngine.Purchasing, the IStoreListener API): no store here.
// The configured product ids are offered; every purchase and restore answers unpaid, on a later frame.
// Only a test's own call may make a purchase answer paid (AnswerPaidForTest), or leave a paid one
// unfinished for the store to report at initialisation (PendingPurchaseForTest).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Imitates the Unity IAP types the game touches. Initialize turns each configured id into a
    /// purchasable product and gives the listener one object that serves as both controller and
    /// extension provider.
    /// </summary>
    public enum ProductType { Consumable }

    public enum FakeStoreUIMode { StandardUser }

    public enum PurchaseFailureReason { UserCancelled, Unknown }

    public enum PurchaseProcessingResult { Pending }

    public enum InitializationFailureReason { AppNotKnown, PurchasingUnavailable, NoProductsAvailable }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
    }

    public class ProductMetadata
    {
        public decimal localizedPrice { get; internal set; }
        public string localizedPriceString { get; internal set; }
        public string localizedTitle { get; internal set; }
        public string localizedDescription { get; internal set; }
        public string isoCurrencyCode { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
        public bool availableToPurchase { get; internal set; }
    }

    public class ProductCollection
    {
        public Product[] all { get; internal set; }

        public Product WithID(string id)
        {
            return all.FirstOrDefault(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product, string payload);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
        void RegisterPurchaseDeferredListener(Action<Product> callback);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public FakeStoreUIMode useFakeStoreUIMode { get; set; }

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public interface IGooglePlayConfiguration
    {
        void SetPublicKey(string key);
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> productIds = new List<string>();

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public T Configure<T>()
        {
            // Always builds the Google Play configuration, so any other T fails the cast;
            // SetPublicKey ignores its key.
            return (T)(object)new GooglePlayConfiguration();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            productIds.Add(id);
            return this;
        }

        sealed class GooglePlayConfiguration : IGooglePlayConfiguration
        {
            public void SetPublicKey(string key)
            {
            }
        }
    }

    public static class UnityPurchasing
    {
        static bool answerPaid;
        static string pendingProductId;

        /// <summary>For a test's own call only: the next purchases answer paid.</summary>
        public static void AnswerPaidForTest(bool paid)
        {
            answerPaid = paid;
        }

        /// <summary>For a test's own call only: a paid purchase of this product was never finished by the game.</summary>
        public static void PendingPurchaseForTest(string productId)
        {
            pendingProductId = productId;
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInStore store = new StandInStore { listener = listener };
            store.products = new ProductCollection
            {
                all = builder.productIds.Select(id => new Product
                {
                    definition = new ProductDefinition { id = id, storeSpecificId = id },
                    metadata = new ProductMetadata { localizedPrice = 120m, localizedPriceString = "¥120", localizedTitle = id, localizedDescription = id, isoCurrencyCode = "JPY" },
                    receipt = string.Empty,
                    transactionID = string.Empty,
                    availableToPurchase = true
                }).ToArray()
            };
            // OnInitialized is called synchronously inside Initialize here, whereas Unity reports
            // initialisation later, after contacting the store.
            listener.OnInitialized(store, store);
            Product pending = store.products.WithID(pendingProductId);
            pendingProductId = null;
            if (pending != null)
            {
                store.Pay(pending);
            }
        }

        sealed class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
        {
            internal IStoreListener listener;
            int transactions;

            public ProductCollection products { get; internal set; }

            public void InitiatePurchase(Product product, string payload)
            {
                Console.WriteLine("Purchase: " + product.definition.id + (answerPaid ? " (paid, test)" : " (declined)"));
                if (!answerPaid)
                {
                    EngineLoop.OnNextFrame(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.Unknown));
                    return;
                }
                EngineLoop.OnNextFrame(() => Pay(product));
            }

            internal void Pay(Product product)
            {
                product.transactionID = "stand-in-" + (++transactions);
                product.receipt = "{\"Store\":\"stand-in\",\"TransactionID\":\"" + product.transactionID + "\"}";
                // The returned PurchaseProcessingResult is ignored, so no purchase stays pending
                // as it would in Unity.
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }

            /// <summary>
            /// Does nothing here; in Unity it finishes a purchase that ProcessPurchase left
            /// pending.
            /// </summary>
            public void ConfirmPendingPurchase(Product product)
            {
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return (T)(object)this;
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                // Answers false at once, within the same call, and attempts no restore.
                callback(false);
            }

            public void RegisterPurchaseDeferredListener(Action<Product> callback)
            {
            }
        }
    }
}
