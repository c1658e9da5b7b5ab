using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel shown after a completed in-app purchase: what was bought.
/// </summary>
public class InAppsCompletePanel : MonoBehaviour
{
    [SerializeField]
    private Image _image;
    [SerializeField]
    private Text _text;
    /// <summary>
    /// Shown for a bought item, hidden for gold.
    /// </summary>
    [SerializeField]
    private GameObject _itemMark;

    public void ShowInAppCard(Sprite sprite, string text, bool isItem)
    {
        _image.sprite = sprite;
        _text.text = text;
        if (_itemMark != null)
        {
            _itemMark.SetActive(isItem);
        }
    }
}
