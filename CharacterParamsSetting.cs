/*
 * Drives one upgrade button for a single main-character stat. Each frame Update works out whether
 * the stat is at its cap, too costly for the gold left on CharacterParamsCard, or purchasable. It
 * toggles the button's widgets only when that state changes. Click acts on the last applied state:
 * it either opens the in-app panel with the shortfall, or charges the card and raises the stat by
 * one in GameData. The shown value and price refresh on enable, after a purchase and when the card
 * raises OnCancelEvent.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class CharacterParamsSetting : MonoBehaviour {
    [SerializeField] private Text _value;
    [SerializeField] private Text _price;
    [SerializeField] private GameObject _buttonPlus;
    [SerializeField] private Image _buttonMoney;
    [SerializeField] private GameObject _coinIcon;
    [SerializeField] private GameObject _valueBack;
    [SerializeField] private Text _atMaxText;
    /// <summary>
    /// Selects which MainCharacter stat GetCurrentValue and SetCurrentValue use and which card
    /// counter Click charges.
    /// </summary>
    [SerializeField] private ParamType _type;

    private enum ParamType {
        Health,
        Strength,
        Endurance
    }

    /// <summary>
    /// CalculateState checks AtMaximum first, so a capped stat never shows the insufficient-gold
    /// look.
    /// </summary>
    private enum ParameterState {
        Availible,
        InsufficentGold,
        AtMaximum
    }

    /// <summary>
    /// Stat value at or above which upgrades stop; both CalculateState and UpdateCurrentValue
    /// compare with &gt;=.
    /// </summary>
    private const int _limit = 30;

    /// <summary>
    /// Gold charged per stat point above 9 in CurrentPrice.
    /// </summary>
    private int _multiplier = 100;
    /// <summary>
    /// Starts as Availible, the enum's first member, so Update rewrites the widgets only once the
    /// computed state differs from that.
    /// </summary>
    private ParameterState _currentState;
    private Button _button;

    private void OnEnable() {
        UpdateCurrentValue();
    }

    private void Start() {
        // Refreshes the text when the card cancels pending changes; OnDestroy removes this
        // handler. _button is fetched here and first used in Update.
        CharacterParamsCard.Instance.OnCancelEvent += UpdateCurrentValue;
        _button = GetComponent<Button>();
    }

    /// <summary>
    /// Polls every frame because the card's gold residue can change without notifying this
    /// component.
    /// </summary>
    private void Update() {
        ParameterState newState = CalculateState();
        if (newState == _currentState) {
            return;
        }

        switch (newState) {
            case ParameterState.Availible:
                _button.interactable = true;
                _price.gameObject.SetActive(true);
                _buttonPlus.SetActive(true);
                _buttonMoney.gameObject.SetActive(false);
                _coinIcon.SetActive(true);
                _valueBack.SetActive(true);
                _atMaxText.gameObject.SetActive(false);
                break;
            case ParameterState.InsufficentGold:
                _button.interactable = true;
                _price.gameObject.SetActive(true);
                _buttonPlus.SetActive(false);
                _buttonMoney.gameObject.SetActive(true);
                _coinIcon.SetActive(true);
                _valueBack.SetActive(true);
                _atMaxText.gameObject.SetActive(false);
                break;
            case ParameterState.AtMaximum:
                _button.interactable = false;
                _price.gameObject.SetActive(false);
                _buttonPlus.SetActive(false);
                _buttonMoney.gameObject.SetActive(false);
                _coinIcon.SetActive(false);
                _valueBack.SetActive(false);
                _atMaxText.gameObject.SetActive(true);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        _currentState = newState;
    }

    /// <summary>
    /// Uses _currentState from the last Update rather than recomputing it, so a click acts on what
    /// the button currently shows.
    /// </summary>
    public void Click() {
        switch (_currentState) {
            case ParameterState.InsufficentGold:
                // Shortfall shown to the player; for example a stat of 15 costs 600, and with a
                // residue of 250 the panel is asked for 350.
                int missedMoney = CurrentPrice() - CharacterParamsCard.Instance.Residue;
                CharacterParamsInAppPanel.Instance.Show(GetComponent<RectTransform>().position, missedMoney, _buttonMoney);
                break;
            case ParameterState.Availible:
                switch (_type) {
                    case ParamType.Health:
                        // The price is computed before the stat is raised below, so the charge
                        // uses the pre-upgrade cost.
                        CharacterParamsCard.Instance.UpdateHealthCounter(CurrentPrice());
                        break;
                    case ParamType.Strength:
                        CharacterParamsCard.Instance.UpdateStrengthCounter(CurrentPrice());
                        break;
                    case ParamType.Endurance:
                        CharacterParamsCard.Instance.UpdateEnduranceCounter(CurrentPrice());
                        break;
                }

                // Writes straight into GameData; it is not saved here.
                SetCurrentValue(GetCurrentValue() + 1);
                UpdateCurrentValue();
                break;
        }
    }

    private void UpdateCurrentValue() {
        // Invariant culture keeps fractional stat values formatted the same on every device
        // locale.
        _value.text = GetCurrentValue().ToString(CultureInfo.InvariantCulture);
        // Hides only the price Text component at the cap, while Update turns off the price object
        // itself.
        if (GetCurrentValue() >= _limit) {
            _price.enabled = false;
            return;
        }

        _price.enabled = true;
        _price.text = CurrentPrice().ToString();
    }

    /// <summary>
    /// Price grows linearly: a stat of 10 costs 100 and 29 costs 2000. The cast truncates, so 12.5
    /// gives (int)3.5 = 3, costing 300.
    /// </summary>
    private int CurrentPrice() {
        return (int)(GetCurrentValue() - 9) * _multiplier;
    }

    /// <summary>
    /// Reads the live value from the GameData singleton on every call and throws for an unknown
    /// type.
    /// </summary>
    private float GetCurrentValue() {
        switch (_type) {
            case ParamType.Health:
                return GameData.GetGameData().MainCharacter.MaxHealth;
            case ParamType.Strength:
                return GameData.GetGameData().MainCharacter.MaxSterngth;
            case ParamType.Endurance:
                return GameData.GetGameData().MainCharacter.MaxEndurence;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// An unknown type falls through without writing anything.
    /// </summary>
    private void SetCurrentValue(float value) {
        switch (_type) {
            case ParamType.Health:
                GameData.GetGameData().MainCharacter.MaxHealth = value;
                break;
            case ParamType.Strength:
                GameData.GetGameData().MainCharacter.MaxSterngth = value;
                break;
            case ParamType.Endurance:
                GameData.GetGameData().MainCharacter.MaxEndurence = value;
                break;
        }
    }

    private ParameterState CalculateState() {
        if (GetCurrentValue() >= _limit) {
            return ParameterState.AtMaximum;
        }

        // A residue exactly equal to the price counts as affordable.
        if (CharacterParamsCard.Instance.Residue < CurrentPrice()) {
            return ParameterState.InsufficentGold;
        }

        return ParameterState.Availible;
    }

    private void OnDestroy() {
        CharacterParamsCard.Instance.OnCancelEvent -= UpdateCurrentValue;
    }
}
