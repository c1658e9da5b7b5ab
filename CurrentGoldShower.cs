/*
 * Shows the player's gold in every enabled Text that carries this component, counting one shared
 * displayed value toward the gold in GameData each physics step unless Frozen is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Показывает количество золота у игрока
/// </summary>
public class CurrentGoldShower : MonoBehaviour
{
    public static bool Frozen;

    /// <summary>
    /// -1 means not read yet; the first instance enabled seeds it from GameData and later ones keep
    /// the animated value.
    /// </summary>
    private static int _currentGold = -1;
    private int _targetGold;
    /// <summary>
    /// Shared by all instances: each enabled one adds its own Text and removes it on disable, and
    /// any instance's FixedUpdate writes to all of them.
    /// </summary>
    private static List<Text> _textes = new List<Text>();

    private void OnEnable()
    {
        var textField = GetComponent<Text>();
        _textes.Add(textField);

        if (_currentGold < 0)
            _currentGold = GameData.GetGameData().CurrentGold;

        UpdateTextFields(_currentGold);

        _targetGold = GameData.GetGameData().CurrentGold;

        GameData.OnGoldChanged += SetGold;

    }

    private void OnDisable()
    {
        GameData.OnGoldChanged -= SetGold;

        var textField = GetComponent<Text>();
        _textes.Remove(textField);
    }

    private void SetGold(int gold)
    {
        _targetGold = gold;
    }

    private void FixedUpdate()
    {
        // Every enabled instance runs this step on the shared value, so with two instances it
        // moves twice per physics step.
        if (_currentGold != _targetGold && !Frozen)
        {
            int diff = _targetGold - _currentGold;

            // Same easing as glory: a gap of 500 at 0.02 adds 20, while gaps of 24 or less at that
            // step jump straight to the target.
            int toAdd = (int)(diff * Time.fixedDeltaTime * 2);
            if (toAdd == 0) toAdd = diff;

            _currentGold += toAdd;

            UpdateTextFields(_currentGold);
        }
    }

    private void UpdateTextFields(int gold)
    {
        foreach (var amountTextField in _textes)
        {
            amountTextField.text = gold.ToString();
        }
    }
}
