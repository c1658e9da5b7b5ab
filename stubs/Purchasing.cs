// Stand-in for the app store (Unity IAP): the members the game calls. The store answers unpaid:
// every purchase fails with PaymentDeclined, and nothing in it can be switched to paid.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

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

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public enum PurchaseProcessingResult { Complete, Pending }

    public class ProductDefinition
    {
        public string id;
    }

    public class ProductMetadata
    {
        public string localizedTitle;
    }

    public class Product
    {
        public Product(string id, string title)
        {
            definition = new ProductDefinition { id = id };
            metadata = new ProductMetadata { localizedTitle = title };
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IStoreController { }
    public interface IExtensionProvider { }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public static class GooglePlay { public const string Name = "GooglePlay"; }
    public static class MacAppStore { public const string Name = "MacAppStore"; }

    /// <summary>
    /// A product's ids in each store.
    /// </summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> _ids = new Dictionary<string, string>();

        /// <summary>
        /// Takes a single store name, where Unity IAP's Add takes any number of stores. A second
        /// Add for the same store replaces the first id.
        /// </summary>
        public void Add(string id, string store) { _ids[store] = id; }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return _ids.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _ids.GetEnumerator(); }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> Products = new List<string>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        /// <summary>
        /// Keeps only the id and ignores the type and the store ids, where Unity IAP records a
        /// product definition with both.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            Products.Add(id);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        private class Store : IStoreController, IExtensionProvider { }

        /// <summary>
        /// Calls OnInitialized at once, inside this call, with a store that has no members, whereas
        /// Unity IAP initializes asynchronously and answers later.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Debug.Log("Store: initialized with " + string.Join(", ", builder.Products));
            Store store = new Store();
            listener.OnInitialized(store, store);
        }
    }

    /// <summary>
    /// A button that buys productId: its Button's click asks the store, which answers a second
    /// later (real time) through onPurchaseFailed with PaymentDeclined.
    /// </summary>
    public class IAPButton : MonoBehaviour
    {
        [Serializable]
        public class OnPurchaseCompletedEvent : UnityEvent<Product> { }

        [Serializable]
        public class OnPurchaseFailedEvent : UnityEvent<Product, PurchaseFailureReason> { }

        public string productId;
        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();
        public OnPurchaseFailedEvent onPurchaseFailed = new OnPurchaseFailedEvent();

        private void Start()
        {
            Button button = GetComponent<Button>();
            if (button != null) button.onClick.AddListener(Purchase);
        }

        private void Purchase()
        {
            StartCoroutine(AskStore(new Product(productId, productId)));
        }

        private IEnumerator AskStore(Product product)
        {
            yield return new WaitForSecondsRealtime(1f);
            Debug.Log("Store: purchase of " + product.definition.id + " declined");
            onPurchaseFailed.Invoke(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}
