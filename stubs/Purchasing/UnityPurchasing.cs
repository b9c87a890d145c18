// Stand-in for Unity IAP (UnityEngine.Purchasing), the store that in-app purchases go to. Initialize
// answers at once with a controller holding the products the builder was given, each with the same
// price text; every purchase is answered as not paid (OnPurchaseFailed). Only a test, through the
// internal PayNext, makes the next purchase paid (ProcessPurchase).
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine.Purchasing
{
    public enum ProductType { NonConsumable }

    public enum PurchaseProcessingResult { Complete }

    public enum PurchaseFailureReason { PaymentDeclined }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        /// <summary>The product with the id, null when the store has none.</summary>
        public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> ids = new List<string>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            ids.Add(id);
            return this;
        }
    }

    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public static class UnityPurchasing
    {
        /// <summary>The price text of every product on this store.</summary>
        internal const string Price = "$0.99";

        static bool payNext;

        /// <summary>Test only: the next purchase is answered as paid. A new Initialize forgets it.</summary>
        internal static void PayNext() { payNext = true; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            payNext = false;
            var controller = new Controller(listener);
            foreach (string id in builder.ids)
                controller.products.all.Add(new Product
                {
                    definition = new ProductDefinition { id = id },
                    metadata = new ProductMetadata { localizedPriceString = Price }
                });
            listener.OnInitialized(controller, null);
        }

        class Controller : IStoreController
        {
            readonly IStoreListener listener;

            public Controller(IStoreListener listener) { this.listener = listener; }

            public ProductCollection products { get; } = new ProductCollection();

            public void InitiatePurchase(string productId)
            {
                Product product = products.WithID(productId);
                bool paid = payNext && product != null;
                payNext = false;
                if (paid)
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
