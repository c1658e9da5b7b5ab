/*
 * Sets up Unity IAP on Start with one consumable product, 100_gold_coins, mapped to store-specific
 * ids for Google Play and the Mac App Store. On success it keeps the controller and extensions it
 * receives.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class StoreListner : MonoBehaviour, IStoreListener
{
    IStoreController controller = null;
    IExtensionProvider extensions = null;

    void Start()
    {
        Init();
    }

    // initializes Unity IAP
    void Init()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct("100_gold_coins", ProductType.Consumable, new IDs
        {
            {"100_gold_coins_google", GooglePlay.Name},
            {"100_gold_coins_mac", MacAppStore.Name}
        });

        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        this.extensions = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // Returning Complete tells Unity IAP that the purchase is finished, so it will not be
        // delivered again; no gold is granted here.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
    }
}
