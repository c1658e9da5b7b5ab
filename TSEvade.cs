/*
 * Runs the tutorial step that teaches dodging. It finds the enemy and the player, lets the enemy
 * start an attack, then limits time and shows a message and a swipe hint over the block joystick.
 * Each update keeps the enemy at full health. Once the joystick is pushed fully to one side, the
 * step lifts the time limit, dodges that way, cleans up and completes a second later.
 */
using System.Collections;
using BattleGenerator.Tutorial;
using TPC_Controller.DZInteractiveObject;
using AdapterRPGtoTPC;
using DZ_RPG_Engine;
using DZTimeScale;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class TSEvade : TutorialStep
{
    [SerializeField]
    private JoystickSwipeHint _joystickSwipeHintPrefab;
    private Human _enemy;
    private HumanCharacter _enemyCharacter;
    private Human _player;
    private TimeScaleLimitContainer _timeScaleLimit;
    private JoystickSwipeHint _joystickSwipeHintInstance;
    private bool _evadeNextFrame;
    private bool _evadeNextFrameLeft;
    private Joystick _blockJoystick;
    private float _cooldownToAttack = 2f;

    protected override void OnStepStart()
    {
        // If several characters qualify, the last one found becomes _enemy or _player.
        foreach (var obj in InteractiveObject.GetAll())
        {
            Human hum = obj as Human;
            if (hum != null && hum.ObjTransform.GetComponent<HumanAdapter>().HumanRPGObject.ControlledByPlayer == false)
            {
                _enemy = hum;
                _enemyCharacter = hum.ObjTransform.GetComponent<HumanAdapter>().HumanRPGObject;
            }
            if (hum != null && hum.ObjTransform.GetComponent<HumanAdapter>().HumanRPGObject.ControlledByPlayer == true)
            {
                _player = hum;
            }
        }
        _blockJoystick = FindObjectOfType<TutorialInitializer>().BlockJoystick;
        _timeScaleLimit = GetComponent<TimeScaleLimitContainer>();
        StartCoroutine(StartStepCoroutine());
    }

    private IEnumerator StartStepCoroutine()
    {
        // The scaled-time waits run before the time limit is switched on. After that, the realtime
        // wait keeps the delay fixed even with a reduced time scale.
        yield return new WaitForSeconds(3f);
        _enemy.Actions.Attacks.AnyAttack.StartAction(null);
        yield return new WaitForSeconds(0.5f);
        MediatorUnityAnalytics.SendEvent("Tutorial_Step_Pause2", AnalyticEventOnBtnUp.dictionryForAnalityc);
        _timeScaleLimit.enabled = true;
        yield return new WaitForSecondsRealtime(0.5f);
        MessagesManager.ShowMessage(XLocalization.Get("tutorial01"));
        _joystickSwipeHintInstance = Instantiate(_joystickSwipeHintPrefab, FindObjectOfType<Canvas>().transform);
        _joystickSwipeHintInstance.Target = _blockJoystick.GetComponent<RectTransform>();
        _blockJoystick.gameObject.SetActive(true);
    }

    protected override void OnStepFinished()
    {
        MessagesManager.HideMessage(0f);
        StopAllCoroutines();
    }

    protected override void OnStepUpdate(float deltaTime)
    {
        // Health is refilled every update, so the enemy cannot die during this step.
        _enemyCharacter.CurrentHealth = _enemyCharacter.MaxHealth;
        if (_evadeNextFrame)
        {
            DoEvade(_evadeNextFrameLeft);
        }
        // The joystick is hidden once the swipe is taken, so this branch runs only once per step.
        if (_blockJoystick.gameObject.activeSelf == true)
        {
            // Only a push past 0.99 of full travel counts as a swipe; its sign picks the
            // direction, with negative meaning left.
            if (Mathf.Abs(_blockJoystick.GetJoystickPositionRaw().x) > 0.99f)
            {
                _timeScaleLimit.enabled = false;
                _blockJoystick.gameObject.SetActive(false);
                DoEvade(_blockJoystick.GetJoystickPositionRaw().x<0);
                MessagesManager.HideMessage(0f);
                MediatorUnityAnalytics.SendEvent("Tutorial_Step_Avoid", AnalyticEventOnBtnUp.dictionryForAnalityc);
                Destroy(_joystickSwipeHintInstance.gameObject);
                // Invoke counts scaled time, but the time limit is already off by this point.
                Invoke("StepCompleted", 1f);                    
            }
        }
    }

    /// <summary>
    /// If the player has no movement action yet, the dodge is stored and retried on each later
    /// update until it can run.
    /// </summary>
    private void DoEvade(bool left)
    {
        if (_player.Actions.Moving != null)
        {                
            if (left)
            {
                _player.Actions.Moving.Move.DodgeToLeft();
            }
            else
            {
                _player.Actions.Moving.Move.DodgeToRight();
            }
            _evadeNextFrame = false;
        }
        else
        {
            _evadeNextFrame = true;
            _evadeNextFrameLeft = left;
        }
    }
}
