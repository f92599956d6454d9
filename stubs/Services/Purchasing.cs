// Stand-in for the in-app purchasing SDK: a store whose products and prices come from the host's
// catalogue (Stores.StoreCatalog) and which takes no money: every purchase answers unpaid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing;

namespace Stores
{
    /// <summary>The store's side: the catalogue the host fills, and the purchases asked for.</summary>
    public static class StoreCatalog
    {
        /// <summary>Product id to its localized price, e.g. "$0.99".</summary>
        public static readonly Dictionary<string, string> Prices = new Dictionary<string, string>();
        public static readonly List<string> PurchasesAttempted = new List<string>();
        internal static bool payNext;

        /// <summary>
        /// Tests only: the next purchase is paid. Only a test's own call may do this; nothing in
        /// the host or the game calls it.
        /// </summary>
        public static void PayNextPurchaseForTest() { payNext = true; }
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }

    public enum InitializationFailureReason { NoProductsAvailable }

    public enum PurchaseProcessingResult { Complete }

    public enum PurchaseFailureReason { PaymentDeclined }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class Product
    {
        public ProductDefinition definition = new ProductDefinition();
        public ProductMetadata metadata = new ProductMetadata();
        public bool availableToPurchase;
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> ids = new List<string>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            ids.Add(id);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Answers at once: a controller over the builder's products, each on sale at the
        /// catalogue's price; or NoProductsAvailable when the catalogue prices none of them.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store { listener = listener };
            foreach (string id in builder.ids)
            {
                Product product = new Product();
                product.definition.id = product.definition.storeSpecificId = id;
                product.availableToPurchase = Stores.StoreCatalog.Prices.TryGetValue(id, out product.metadata.localizedPriceString);
                store.products.all.Add(product);
            }
            if (store.products.all.Any(p => p.availableToPurchase)) listener.OnInitialized(store, store);
            else listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
        }
    }

    class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        public IStoreListener listener;
        public ProductCollection products { get; } = new ProductCollection();

        /// <summary>No money is taken, so the payment is declined, unless a test paid for it.</summary>
        public void InitiatePurchase(Product product)
        {
            Stores.StoreCatalog.PurchasesAttempted.Add(product.definition.id);
            bool paid = Stores.StoreCatalog.payNext;
            Stores.StoreCatalog.payNext = false;
            if (paid) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        public T GetExtension<T>() where T : IStoreExtension { return (T)(IStoreExtension)this; }

        /// <summary>An Android build has no Apple store to restore from.</summary>
        public void RestoreTransactions(Action<bool> callback) { callback(false); }
    }
}
