/*
 * Animates a hand that swipes to the side over a target control, over and over. Each cycle it
 * waits with the animator off, turns the hand 180 degrees, and slides it from the target's center
 * toward its right edge. It then waits and snaps back.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoystickSwipeHint : MonoBehaviour
{
    public RectTransform Target;
    private RectTransform _rectTransform;
    public float TimeOnSide = 0.5f;
    private Color _buttonImageNormalColor;
    private Animator _animator;
    private Canvas _canvas;

    // Use this for initialization
    void Start()
    {
        _rectTransform = GetComponent<RectTransform>();
        _rectTransform.position = Target.position;
        _animator = GetComponentInChildren<Animator>();
        _canvas = FindObjectOfType<Canvas>();
        StartCoroutine(WorkCoroutine());
    }

    private System.Collections.IEnumerator WorkCoroutine()
    {
        while (true)
        {
            _animator.enabled = false;
            yield return new WaitForSecondsRealtime(TimeOnSide);
            _animator.enabled = true;
            _animator.gameObject.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 180);
            _animator.SetTrigger("reset");
            // Progress runs from 0 to -1 at twice the unscaled frame time, so the slide lasts
            // about half a second. The offset grows to half the target's width in screen pixels: a
            // 200-wide target at scale factor 1 ends 100 pixels right of center.
            for (float progress = 0; progress > -1f; progress -= Time.unscaledDeltaTime * 2)
            {
                float x = -progress * Target.rect.width * _canvas.scaleFactor * 0.5f;
                _rectTransform.position = Target.position + new Vector3(x, 0);
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForSecondsRealtime(TimeOnSide);
            _animator.gameObject.transform.localRotation = UnityEngine.Quaternion.identity;
            _rectTransform.position = Target.position;
        }
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }
}
