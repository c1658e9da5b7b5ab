using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene's dialog and message panels; each shown text is also written to the log.
/// </summary>
public class MessagesManager : MonoBehaviour
{
    [SerializeField]
    private GameObject _dialogPanel;
    [SerializeField]
    private Text _dialogTitle;
    [SerializeField]
    private Text _dialogText;
    [SerializeField]
    private GameObject _messagePanel;
    [SerializeField]
    private Text _messageText;

    public static MessagesManager Instance;
    private int _dialogShownFrame;

    private void Awake()
    {
        Instance = this;
    }

    private void Update()
    {
        // The tap that opened the dialog does not close it: only one in a later frame does.
        if (_dialogPanel.activeSelf && Time.frameCount > _dialogShownFrame && Input.GetMouseButtonDown(0))
        {
            _dialogPanel.SetActive(false);
        }
    }

    public static void ShowDialog(string title, string text)
    {
        Debug.Log("Dialog: " + title + " | " + text);
        if (Instance == null)
        {
            return;
        }
        Instance._dialogTitle.text = title;
        Instance._dialogText.text = text;
        Instance._dialogPanel.SetActive(true);
        Instance._dialogShownFrame = Time.frameCount;
    }

    public static void ShowMessage(string text)
    {
        Debug.Log("Message: " + text);
        if (Instance == null)
        {
            return;
        }
        // A new message is not hidden by an earlier message's delayed hide.
        Instance.CancelInvoke("HideMessagePanel");
        Instance._messageText.text = text;
        Instance._messagePanel.SetActive(true);
    }

    /// <summary>
    /// Hides the message panel after delay seconds (scaled time); 0 hides it at once.
    /// </summary>
    public static void HideMessage(float delay)
    {
        if (Instance == null)
        {
            return;
        }
        if (delay <= 0f)
        {
            Instance.HideMessagePanel();
        }
        else
        {
            Instance.Invoke("HideMessagePanel", delay);
        }
    }

    private void HideMessagePanel()
    {
        _messagePanel.SetActive(false);
    }
}
