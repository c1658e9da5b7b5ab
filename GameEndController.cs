/*
 * Runs the end of a battle and the pause toggle. Escape opens or closes a pause panel until the
 * battle finishes. When BattleGenerator reports the finish, a TimeScaleLimit of 0.3 is registered.
 * After one second of scaled game time, a victory or death panel is created under this transform
 * and the listed objects are hidden. The limit is removed when this object is destroyed.
 */
using System.Collections.Generic;
using DZ_RPG_Engine;
using DZTimeScale;
using UnityEngine;
using UnityEngine.Serialization;
using UnityStandardAssets.CrossPlatformInput;

public class GameEndController : MonoBehaviour
{

    [SerializeField] private Transform _vctrPanelPrefub;
    [SerializeField] private Transform _deadPanelPrefub;
    [SerializeField] private Transform _pausePanelPrefub;
    /// <summary>
    /// Pause panel instance currently shown, or null when none is open.
    /// </summary>
    private Transform _pausePanel;

    [SerializeField]
    private GameObject[] _hideOnEnd = new GameObject[0];

    private HumanCharacter _userChar;
    
    /// <summary>
    /// Set on finish so Escape can no longer open the pause panel over the end panels.
    /// </summary>
    private bool _isGameEnded;

    private TimeScaleLimit _scaleLimit;
    
    private void Start()
    {
        BattleGenerator.StaticBattleGenerator.OnFinish += OnFinish;
    }
    
    private void Update()
    {
        if (CrossPlatformInputManager.GetButtonUp("Escape") && !_isGameEnded)
        {

        	// Unity's overloaded null check also treats a destroyed panel as null, so the next
        	// Escape creates a new one.
        	if(_pausePanel == null)
			{
        		_pausePanel = Instantiate(_pausePanelPrefub, transform, false);
        	}
            else
			{
        		Destroy(_pausePanel.gameObject);
        	}
        }
    }
    
    
    /// <summary>
    /// Unsubscribes itself at the end, so the end sequence runs only once.
    /// </summary>
    private void OnFinish(BattleGenerator.BattleResult result)
    {
        _isGameEnded = true;
        
        // Kept in a field so OnDestroy can remove the same limit from TimeScaleManager.
        _scaleLimit = new TimeScaleLimit(0.3f);
        TimeScaleManager.Add(_scaleLimit);
        
        if (result.IsPlayerAlive)
        {
            // Invoke's delay is measured in scaled game time.
            Invoke("Win", 1);
        }
        else
        {
            Invoke("Dead", 1);
        }
        
        BattleGenerator.StaticBattleGenerator.OnFinish -= OnFinish;
    }

    private void OnDestroy()
    {
        TimeScaleManager.Remove(_scaleLimit);
        // Removing a handler that is no longer subscribed leaves the delegate unchanged.
        BattleGenerator.StaticBattleGenerator.OnFinish -= OnFinish;
    }

    /// <summary>
    /// Win and Dead differ only in the prefab they create.
    /// </summary>
    void Win()
    {
        Instantiate(_vctrPanelPrefub, transform, false);
        
        foreach (var o in _hideOnEnd)
        {
            o.SetActive(false);
        }
    }

    void Dead()
    {
        Instantiate(_deadPanelPrefub, transform, false);
        
        foreach (var o in _hideOnEnd)
        {
            o.SetActive(false);
        }
    }
}
