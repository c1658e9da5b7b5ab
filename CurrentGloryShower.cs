using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Поводит за текущей славой игрока у себя на панельке
/// </summary>
public class CurrentGloryShower : MonoBehaviour
{
    /// <summary>
    /// Static, so the displayed value continues from where the last panel left off instead of
    /// counting up from 0 again. The target comes from CurrentProgress.
    /// </summary>
    private static int _currentGold = 0;
    private int _targetGold;
    private Text txt;

    private void OnEnable()
    {
        txt = GetComponent<Text>();
        txt.text = _currentGold.ToString();

        _targetGold = GameData.GetGameData().CurrentProgress;

        GameData.OnRaitingChanged += SetGold;
    }

    private void OnDisable()
    {
        GameData.OnRaitingChanged -= SetGold;
    }

    private void SetGold(int gold)
    {
        _targetGold = gold;
    }

    private void FixedUpdate()
    {
        if (_currentGold != _targetGold)
        {
            int diff = _targetGold - _currentGold;

            // Moves 2*fixedDeltaTime of the gap per step: with a 0.02 s step and a gap of 500, it
            // adds 20. Once that truncates to 0, it jumps straight to the target.
            int toAdd = (int)(diff * Time.fixedDeltaTime * 2);
            if (toAdd == 0) toAdd = diff;

            _currentGold += toAdd;

            txt.text = _currentGold.ToString();
        }
    }
}
