/*
 * Shows the player's glory in a Text, counting it toward the value from GameData each physics step
 * and retargeting whenever the rating changes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Поводит за текущей славой игрока у себя на панельке
/// </summary>
public class CurrentGloryShower : MonoBehaviour
{
    /// <summary>
    /// Static, so the shown value carries over between instances and re-enables instead of
    /// restarting from zero.
    /// </summary>
    private static int _currentGlory = 0;
    private int _targetGlory;
    private Text txt;

    private void OnEnable()
    {
        txt = GetComponent<Text>();
        txt.text = _currentGlory.ToString();

        _targetGlory = GameData.GetGameData().CurrentProgress;

        GameData.OnRaitingChanged += SetGlory;
    }

    private void OnDisable()
    {
        GameData.OnRaitingChanged -= SetGlory;
    }

    private void SetGlory(int glory)
    {
        _targetGlory = glory;
    }

    private void FixedUpdate()
    {
        if (_currentGlory != _targetGlory)
        {
            int diff = _targetGlory - _currentGlory;

            // Moves about 2·fixedDeltaTime of the gap per step: a gap of 100 at 0.02 adds 4; once
            // the fraction truncates to 0 the whole gap is added at once, e.g. 20 → 0.8 → 0 → jump
            // by 20.
            int toAdd = (int)(diff * Time.fixedDeltaTime * 2);
            if (toAdd == 0) toAdd = diff;

            _currentGlory += toAdd;

            txt.text = _currentGlory.ToString();
        }
    }
}
