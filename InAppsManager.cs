/*
 * Central in-app purchase handler. It turns a completed product into gold, saves the game, shows a
 * completion card and signals the end of the purchase, or it turns a failure reason into an error
 * popup. Its Awake publishes it as the static Instance, and OnEnable and OnDisable raise the
 * static OnStartManager and OnEndManager events that InAppsGoldChecker listens to. OnEndPurchase
 * is raised after a completed product and after any failure, so listeners such as the spinner can
 * stop. Panels are spawned under the nearest parent Canvas.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class InAppsManager : MonoBehaviour
{
    /// <summary>
    /// Static, so subscribers need no reference to the instance; raised from OnEnable and
    /// OnDisable.
    /// </summary>
    public static Action OnStartManager, OnEndManager;
    public Action OnEndPurchase;
    [SerializeField] private GameObject _purchaseCompletePanelPrefab;
    [SerializeField] private GameObject _errorPurchasePanelPrefab;
    /// <summary>
    /// Indexed 0 to 4 by the gold packs in OnCompletePurchased, so it needs at least five entries.
    /// </summary>
    [SerializeField] private Sprite[] _sprites;

    public static InAppsManager Instance;

    [SerializeField] private string _internetErrorTitleLocKey = "internet not found";
    [SerializeField] private string _internetErrorDescriptionLocKey = "please, check you internet";
    [SerializeField] private string _purchaseErrorTitleLocKey = "purchase error title";
    [SerializeField] private string _purchaseErrorDescriptionLocKey = "purchase error description";

    private void Awake()
    {
        // The last manager to wake becomes Instance; InAppsLoadingSpinner, InAppsGoldChecker and
        // InAppsErrorPanel read it.
        Instance = this;
    }

    private void OnEnable()
    {
        if(OnStartManager != null)
        {
            OnStartManager();
        }
    }

    public void OnCompletePurchased(Product product)
    {
        // A null product does nothing at all, not even raising OnEndPurchase.
        if(product != null)
        {
            Sprite bonusSprite = new Sprite();
            int bonusGold = 0;

            // Each known product id maps to a gold amount, a sprite slot and an analytics event.
            // For example, the 5000 pack adds 5000 gold and uses _sprites[1].
            switch (product.definition.id)
            {
                case "com.lornemex.gwf.gold1000": // Выдача покупки
                    bonusGold += 1000;
                    bonusSprite = _sprites[0];
                    MediatorUnityAnalytics.SendEvent("Purchase_InApp_gold1000", AnalyticEventOnBtnUp.dictionryForAnalityc);
                    break;
                case "com.lornemex.gwf.gold5000":
                    bonusGold += 5000;
                    bonusSprite = _sprites[1];
                    MediatorUnityAnalytics.SendEvent("Purchase_InApp_gold5000", AnalyticEventOnBtnUp.dictionryForAnalityc);
                    break;
                case "com.lornemex.gwf.gold10000":
                    bonusGold += 10000;
                    bonusSprite = _sprites[2];
                    MediatorUnityAnalytics.SendEvent("Purchase_InApp_gold10000", AnalyticEventOnBtnUp.dictionryForAnalityc);
                    break;
                case "com.lornemex.gwf.gold20000":
                    bonusGold += 20000;
                    bonusSprite = _sprites[3];
                    MediatorUnityAnalytics.SendEvent("Purchase_InApp_gold20000", AnalyticEventOnBtnUp.dictionryForAnalityc);
                    break;
                case "com.lornemex.gwf.gold30000":
                    bonusGold += 30000;
                    bonusSprite = _sprites[4];
                    MediatorUnityAnalytics.SendEvent("Purchase_InApp_gold30000", AnalyticEventOnBtnUp.dictionryForAnalityc);
                    break;
                default:
                    // An unknown id leaves bonusGold at 0, so no gold is added and the card later
                    // shows the product's store title instead.
                    Debug.Log("Uncorrect product.definition.id");
                    break;
            }
            // Gold is added and saved before any UI is built.
            GameData.GetGameData().CurrentGold += bonusGold;
            GameData.GetGameData().Save();

            GameObject panel = Instantiate(_purchaseCompletePanelPrefab, GetComponentInParent<Canvas>().transform);

            // A positive amount is shown as the card text; zero falls back to the localized title
            // from the store metadata.
            if (bonusGold > 0)
            panel.GetComponent<InAppsCompletePanel>().ShowInAppCard(bonusSprite, bonusGold.ToString(), false);
            else
            panel.GetComponent<InAppsCompletePanel>().ShowInAppCard(bonusSprite, product.metadata.localizedTitle, false);

            if (OnEndPurchase != null)
            {
                OnEndPurchase();
            }
        }
    }

    public void OnFailPurchase(Product product, PurchaseFailureReason purchaseFailureReason)
    {
        // The popup is always created first; the two quiet reasons below destroy it again at once.
        GameObject panel = Instantiate(_errorPurchasePanelPrefab, GetComponentInParent<Canvas>().transform);
        // Обработка причин ошибок ->
        switch (purchaseFailureReason)
        {
            case PurchaseFailureReason.PurchasingUnavailable:
                panel.GetComponent<InAppsErrorPanel>().SetPanel(_internetErrorTitleLocKey, _internetErrorDescriptionLocKey);
                // System purchasing approve is unavailable.
                break;

            // A pending purchase, like a user cancellation, shows nothing.
            case PurchaseFailureReason.ExistingPurchasePending:
                panel.GetComponent<InAppsErrorPanel>().OnClose();
                break;

            case PurchaseFailureReason.ProductUnavailable:
                panel.GetComponent<InAppsErrorPanel>().SetPanel(_internetErrorTitleLocKey, _internetErrorDescriptionLocKey);
                break;

            case PurchaseFailureReason.SignatureInvalid:
                panel.GetComponent<InAppsErrorPanel>().SetPanel(_internetErrorTitleLocKey, _internetErrorDescriptionLocKey);
                break;

            case PurchaseFailureReason.UserCancelled:
                panel.GetComponent<InAppsErrorPanel>().OnClose();
                break;

            case PurchaseFailureReason.PaymentDeclined:
                // Only a declined payment offers a retry, passing the product id to the panel's
                // three-argument SetPanel; every other listed reason shows the internet error
                // texts.
                panel.GetComponent<InAppsErrorPanel>().SetPanel(_purchaseErrorTitleLocKey, _purchaseErrorDescriptionLocKey, product.definition.id);
                break;

            case PurchaseFailureReason.DuplicateTransaction:
                panel.GetComponent<InAppsErrorPanel>().SetPanel(_internetErrorTitleLocKey, _internetErrorDescriptionLocKey);
                break;

            case PurchaseFailureReason.Unknown:
                panel.GetComponent<InAppsErrorPanel>().SetPanel(_internetErrorTitleLocKey, _internetErrorDescriptionLocKey);
                break;
        }

        if (OnEndPurchase != null)
        {
            OnEndPurchase();
        }
    }

    public void OnCloseInAppPanel()
    {
        MediatorUnityAnalytics.SendEvent("InApp_Window_Close", AnalyticEventOnBtnUp.dictionryForAnalityc);
        // Destroys the whole parent Canvas, which also disables this manager and so raises
        // OnEndManager from OnDisable.
        Destroy(GetComponentInParent<Canvas>().gameObject);
    }

    private void OnDisable()
    {
        if(OnEndManager != null)
        {
            OnEndManager();
        }
    }
}
