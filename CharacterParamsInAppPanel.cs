/*
 * Shows one shared panel offering gold when a stat cannot be afforded. Show moves the panel
 * vertically to the caller's position, fills in the amount and switches the calling button to its
 * active sprite; any mouse click outside the panel hides it and puts that button back to its
 * inactive sprite, so at most one button is highlighted at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterParamsInAppPanel : MonoBehaviour {

    public static CharacterParamsInAppPanel Instance;

    [SerializeField]
    GameObject _inAppPanel;
    [SerializeField]
    Text _amountText;
    [SerializeField]
    Sprite _noMoneyButtonActive;
    [SerializeField]
    Sprite _noMoneyButtonInactive;

    private Image _noMoneyButton;

    private void OnEnable()
    {
        Instance = this;
        Hide();
    }

    void Update ()
    {
        if (Input.GetMouseButtonDown(0) && !IsMouseInsidePanel())
        {
            Hide();
        }
    }

    bool IsMouseInsidePanel()
    {
        var rectTransform = (RectTransform)_inAppPanel.transform;
        var rect = rectTransform.rect;
        // Maps the screen mouse position into the panel's local space through its world-to-local
        // matrix and tests it against the panel rect.
        return rect.Contains(_inAppPanel.transform.worldToLocalMatrix.MultiplyPoint(Input.mousePosition));
    }

    public void Show(Vector2 position, int goldAmount, Image noMoneyButton)
    {
        // The previously highlighted button is restored before the new one is taken.
        if (_noMoneyButton != null)
        {
            _noMoneyButton.sprite = _noMoneyButtonInactive;
        }

        _noMoneyButton = noMoneyButton;
        noMoneyButton.sprite = _noMoneyButtonActive;

        var pos = _inAppPanel.GetComponent<RectTransform>().position;
        // Only y follows the caller; x stays at the panel's own position.
        pos.y = position.y;
        _inAppPanel.GetComponent<RectTransform>().position = pos;

        _amountText.text = goldAmount.ToString();
        _inAppPanel.SetActive(true);
    }

    void Hide()
    {
        if (_noMoneyButton != null)
        {
            _noMoneyButton.sprite = _noMoneyButtonInactive;
        }

        _inAppPanel.SetActive(false);
    }
}
