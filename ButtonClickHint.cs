/*
 * Shows an animated finger that presses a target button in a loop. The animator's "down" flag
 * drives FingerDown and FingerUp states, and the coroutine waits for each state to finish. Between
 * the two states it tints the button with its pressed color and can show a circle. All waits use
 * real time, so the hint keeps moving whatever Time.timeScale is.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonClickHint : MonoBehaviour
{
    [SerializeField]
    private Animator _animator;
    public RectTransform Target;
    public bool DrawCircle;
    [SerializeField]
    private GameObject _circle;
    public float TimeOnButton = 0.5f;
    private RectTransform _rectTransform;
    private Button _targetButton;
    private Color _buttonImageNormalColor;

    // Use this for initialization
    void Start()
    {
        _rectTransform = GetComponent<RectTransform>();
        // Target is read only once here, so the hint stays where it started if the target moves
        // later.
        _rectTransform.position = Target.position;
        _targetButton = Target.GetComponent<Button>();
        if (_targetButton != null)
        {
            _buttonImageNormalColor = _targetButton.GetComponent<Image>().color;
        }
        StartCoroutine(WorkCoroutine());
    }

    private System.Collections.IEnumerator WorkCoroutine()
    {
        while (true)
        {
            _animator.SetBool("down", true);
            // The short wait gives the animator time to leave its old state before the loop polls
            // for FingerDown.
            yield return new WaitForSecondsRealtime(0.1f);
            // Loops until FingerDown is the current state and has played once through, since
            // normalizedTime reaches 1 at the end of its first run.
            while (_animator.GetCurrentAnimatorStateInfo(0).IsName("FingerDown") == false || _animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
            {
                yield return new WaitForEndOfFrame();
            }
            if (_targetButton != null)
            {
                Image buttonImg = _targetButton.GetComponent<Image>();
                // The current color is multiplied by the pressed color, and the stored normal
                // color is restored afterwards.
                buttonImg.color = buttonImg.color * _targetButton.colors.pressedColor;
            }
            if (DrawCircle)
            {
                _circle.SetActive(true);
            }
            yield return new WaitForSecondsRealtime(TimeOnButton);
            if (DrawCircle)
            {
                _circle.SetActive(false);
            }
            if (_targetButton != null)
            {
                _targetButton.GetComponent<Image>().color = _buttonImageNormalColor;
            }
            _animator.SetBool("down", false);
            yield return new WaitForSecondsRealtime(0.1f);
            while (_animator.GetCurrentAnimatorStateInfo(0).IsName("FingerUp") == false || _animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
            {
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForSecondsRealtime(1f);
        }
    }

    private void OnDestroy()
    {
        // Destruction can come mid-press, so the button's original color is restored here.
        if (_targetButton != null)
        {
            _targetButton.GetComponent<Image>().color = _buttonImageNormalColor;
        }
        StopAllCoroutines();
    }
}
