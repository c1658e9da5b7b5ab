/*
 * Runs the tutorial step that teaches attacking. After one second it limits time, shows a message,
 * and shows the attack button with a finger hint over it. The first click lifts the limit, hides
 * the button and completes the step. Finishing the step removes the click listener and the hint.
 */
using BattleGenerator.Tutorial;
using DZTimeScale;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TSSimpleAttack : TutorialStep
{
    [SerializeField]
    private ButtonClickHint _buttonClickHintPrefab;
    private TimeScaleLimitContainer _timeScaleLimit;
    private ButtonClickHint _buttonClickHintInstance;
    private Button _attackButton;

    protected override void OnStepStart()
    {
        _attackButton = FindObjectOfType<TutorialInitializer>().AttackButton;
        _timeScaleLimit = GetComponent<TimeScaleLimitContainer>();
        StartCoroutine(StartStepCoroutine());
    }

    private System.Collections.IEnumerator StartStepCoroutine()
    {
        yield return new WaitForSeconds(1f);
        _timeScaleLimit.enabled = true;
        MediatorUnityAnalytics.SendEvent("Tutorial_Step_Pause1", AnalyticEventOnBtnUp.dictionryForAnalityc);
        MessagesManager.ShowMessage(XLocalization.Get("tutorial00"));
        _buttonClickHintInstance = Instantiate(_buttonClickHintPrefab, FindObjectOfType<Canvas>().transform);
        _buttonClickHintInstance.Target = _attackButton.GetComponent<RectTransform>();
        _buttonClickHintInstance.TimeOnButton = 0.5f;
        _attackButton.gameObject.SetActive(true);
        // The listener is added only here and removed in OnStepFinished, so each click on the
        // button runs AttackClick once.
        _attackButton.onClick.AddListener(AttackClick);
    }

    private void AttackClick()
    {
        _timeScaleLimit.enabled = false;
        _attackButton.gameObject.SetActive(false);
        MediatorUnityAnalytics.SendEvent("Tutorial_Step_Attack", AnalyticEventOnBtnUp.dictionryForAnalityc);
        StepCompleted();
    }

    protected override void OnStepFinished()
    {
        MessagesManager.HideMessage(0f);
        _attackButton.onClick.RemoveListener(AttackClick);
        // The hint exists only if the start coroutine got this far, so a step finished earlier has
        // nothing to destroy.
        if (_buttonClickHintInstance != null)
        {
            Destroy(_buttonClickHintInstance.gameObject);
        }
    }
}
