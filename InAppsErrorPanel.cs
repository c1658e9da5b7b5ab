/*
 * Shows a localized error popup in one of two modes: an info mode with only an OK button, or a
 * purchase-retry mode whose IAPButton is pointed at the failed product, with a close button beside
 * it. InAppsManager.OnFailPurchase spawns it and picks the mode. A retried purchase that completes
 * is forwarded back to the manager, and every way out destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class InAppsErrorPanel : MonoBehaviour
{
    [SerializeField] private GameObject _closeButton;
    [SerializeField] private GameObject _okeyButton;
    [SerializeField] private IAPButton _repeatButton;
    [SerializeField] private Text _errorTitleText;
    [SerializeField] private Text _errorDescriptionText;

    /// <summary>
    /// Работа панели в случае возникновения ошибки.
    /// </summary>
    public void SetPanel(string errorTitle, string errorDescription)
    {
        _okeyButton.SetActive(true);
        _repeatButton.gameObject.SetActive(false);
        _closeButton.SetActive(false);
        // Both texts are localization keys resolved through XLocalization.Get, not display text.
        _errorTitleText.text = XLocalization.Get(errorTitle);
        _errorDescriptionText.text = XLocalization.Get(errorDescription);
    }

    /// <summary>
    /// Работа панели в случае возникновения ошибки покупки.
    /// </summary>
    public void SetPanel(string errorTitle, string errorDescription, string productID)
    {
        _okeyButton.SetActive(false);
        _repeatButton.gameObject.SetActive(true);
        _closeButton.SetActive(true);
        _errorTitleText.text = XLocalization.Get(errorTitle);
        _errorDescriptionText.text = XLocalization.Get(errorDescription);
        // Retargets the retry button so that pressing it buys the same product that failed.
        _repeatButton.productId = productID;
    }

    /// <summary>
    /// Если прошла повторная покупка - закрыть текущую панель и запустить механизм первоначальной покупки.
    /// </summary>
    public void OnCompletePurchased(Product product)
    {
        if (product != null)
        {
            InAppsManager.Instance.OnCompletePurchased(product);
        }
        OnClose();
    }

    public void OnClose()
    {
        Destroy(this.gameObject);
    }

    private void Start()
    {
    }
}
