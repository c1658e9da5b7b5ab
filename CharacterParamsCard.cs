/*
 * Collects pending stat-point purchases for health, strength and endurance, keeping a running gold
 * total and the gold that would be left (Residue), and reveals each counter only once it has been
 * used. Each Update…Counter call adds one point and charges the price it is given.
 * ConfirmPurchaseStat sends one analytics event per point, takes the total from the saved gold and
 * saves; CancelPurchaseStat drops the pending points and raises OnCancelEvent. While an in-app
 * purchase window is open the game data is unloaded, and when it closes the pending points are
 * added again to the character GameData now returns. Destroying the card cancels anything pending
 * and returns the armory camera to its start view.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterParamsCard : MonoBehaviour
{
    [SerializeField]
    GameObject _totalCard;

    [SerializeField]
    Text _healthCounterText;
    [SerializeField]
    Text _strengthCounterText;
    [SerializeField]
    Text _enduranceCounterText;
    [SerializeField]
    Text _totalText;

    /// <summary>
    /// Points bought since the last confirm or cancel; each Update…Counter call adds exactly one.
    /// </summary>
    private int _healthCounter;
    private int _strengthCounter;
    private int _enduranceCounter;

    /// <summary>
    /// _totalGold is the pending charge and _residue the gold left if it goes through, e.g. 100
    /// gold and two health points at 30 give total 60 and residue 40.
    /// </summary>
    private int _totalGold;
    private int _residue;
    public static CharacterParamsCard Instance;
    private void OnEnable()
    {
        Instance = this;
        // Only ConfirmPurchaseStat and CancelPurchaseStat reset _totalGold, so a value left from
        // before this enable is shown again.
        _totalText.text = string.Empty + _totalGold;
        // Residue starts from the saved gold as GameData holds it now.
        _residue = GameData.GetGameData().CurrentGold;

        _healthCounterText.gameObject.SetActive(false);
        _strengthCounterText.gameObject.SetActive(false);
        _enduranceCounterText.gameObject.SetActive(false);
        _totalCard.SetActive(false);

        ArmoryMenuCameraController.Instance.OnCharStatMenu();

        InAppsManager.OnStartManager += OnInappWindowOpened;
        InAppsManager.OnEndManager += OnInappWindowClosed;
    }
    private void OnDisable()
    {
        InAppsManager.OnStartManager -= OnInappWindowOpened;
        InAppsManager.OnEndManager -= OnInappWindowClosed;
    }
    private void OnInappWindowOpened()
    {
        // Game data stays unloaded while the purchase window is open; OnInappWindowClosed then
        // reapplies this card's pending charge and points to what GetGameData returns.
        GameData.Unload();
    }
    private void OnInappWindowClosed()
    {
        // Gold may have grown during the purchase, so the leftover is recomputed with the pending
        // charge kept, e.g. gold now 250 with 60 pending gives residue 190.
        _residue = GameData.GetGameData().CurrentGold - _totalGold;

        // Pending points are added to the max stats of the character returned after the window
        // closes.
        GameData.GetGameData().MainCharacter.MaxHealth += _healthCounter;
        GameData.GetGameData().MainCharacter.MaxSterngth += _strengthCounter;
        GameData.GetGameData().MainCharacter.MaxEndurence += _enduranceCounter;
    }

    public delegate void OnCancelDelegate();
    public event OnCancelDelegate OnCancelEvent;

    public int Residue
    {
        get { return _residue; }
    }
    /// <summary>
    /// Points and gold change together, so _totalGold is always the sum of the prices passed in
    /// since the last reset.
    /// </summary>
    public void UpdateHealthCounter(int addedGold)
    {
        _totalCard.SetActive(true);
        _healthCounter++;
        _totalGold += addedGold;
        _residue -= addedGold;
        _totalText.text = string.Empty + _totalGold;

        _healthCounterText.gameObject.SetActive(true);
        _healthCounterText.text = string.Empty + _healthCounter;
    }

    public void UpdateStrengthCounter(int addedGold)
    {
        _totalCard.SetActive(true);
        _strengthCounter++;
        _totalGold += addedGold;
        _residue -= addedGold;
        _totalText.text = string.Empty + _totalGold;

        _strengthCounterText.gameObject.SetActive(true);
        _strengthCounterText.text = string.Empty + _strengthCounter;
    }

    public void UpdateEnduranceCounter(int addedGold)
    {
        _totalCard.SetActive(true);
        _enduranceCounter++;
        _totalGold += addedGold;
        _residue -= addedGold;
        _totalText.text = string.Empty + _totalGold;

        _enduranceCounterText.gameObject.SetActive(true);
        _enduranceCounterText.text = string.Empty + _enduranceCounter;
    }

    public void ConfirmPurchaseStat()
    {
        // Counting down sends the events in ascending level order.
        for (int i = _healthCounter; i > 0; i--)
        {
            // Stats were already raised elsewhere. For MaxHealth 12 and two pending points, this
            // sends Upgrade_HP_11 and then Upgrade_HP_12.
            MediatorUnityAnalytics.SendEvent("Upgrade_HP_" + (GameData.GetGameData().MainCharacter.MaxHealth - i + 1), AnalyticEventOnBtnUp.dictionryForAnalityc);
        }
        for (int i = _strengthCounter; i > 0; i--)
        {
            MediatorUnityAnalytics.SendEvent("Upgrade_ST_" + (GameData.GetGameData().MainCharacter.MaxSterngth - i + 1), AnalyticEventOnBtnUp.dictionryForAnalityc);
        }
        for (int i = _enduranceCounter; i > 0; i--)
        {
            MediatorUnityAnalytics.SendEvent("Upgrade_EN_" + (GameData.GetGameData().MainCharacter.MaxEndurence - i + 1), AnalyticEventOnBtnUp.dictionryForAnalityc);
        }
        
        // Counters are cleared only after the loops, which read them.
        _healthCounter = 0;
        _strengthCounter = 0;
        _enduranceCounter = 0;

        // The charge is taken and saved before _totalGold is zeroed, since the subtraction reads
        // it.
        GameData.GetGameData().CurrentGold -= _totalGold;
        GameData.GetGameData().Save();
        _totalGold = 0;
        _residue = GameData.GetGameData().CurrentGold;
        _totalText.text = string.Empty + _totalGold;

        _healthCounterText.gameObject.SetActive(false);
        _strengthCounterText.gameObject.SetActive(false);
        _enduranceCounterText.gameObject.SetActive(false);
        _totalCard.SetActive(false);
    }

    public void CancelPurchaseStat()
    {
        _healthCounter = 0;
        _strengthCounter = 0;
        _enduranceCounter = 0;

        _totalGold = 0;
        _residue = GameData.GetGameData().CurrentGold;
        _totalText.text = string.Empty + _totalGold;

        _healthCounterText.gameObject.SetActive(false);
        _strengthCounterText.gameObject.SetActive(false);
        _enduranceCounterText.gameObject.SetActive(false);

        // After the pending state is cleared, StaticCharacterCustomizator is unloaded and
        // OnCancelEvent subscribers are notified before the total card hides.
        StaticCharacterCustomizator.Unload();
        if(OnCancelEvent!=null)
        {
            OnCancelEvent();
        }
        _totalCard.SetActive(false);
    }

    private void OnDestroy()
    {
        // A card destroyed without confirmation discards its pending points and charge.
        CancelPurchaseStat();
        ArmoryMenuCameraController.Instance.OnStartCamera();
    }

}
