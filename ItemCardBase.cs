/*
 * Drives one shop card for an item. CardConfiguration resets the card, then LoaderOfType finds
 * whether the player owns the item, fills in its stats and passes it to the character
 * customizator. The card then shows one of four states: equipped, owned with an equip button,
 * locked by arena rating, or for sale. A for-sale card shows a buy button if the player has enough
 * gold and an in-app button otherwise, and RewardButtonWork can instead cover the shortfall with a
 * rewarded video. Purchase and EquipItem then update the saved data and switch the card to its
 * equipped state.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Панель интерфейса выбора покупок внутри игры.
/// </summary>
public class ItemCardBase : MonoBehaviour
{
    [SerializeField] private GameObject _silverArenaIcon;
    [SerializeField] private GameObject _goldArenaIcon;
    [SerializeField] private GameObject _lockItem;
    [SerializeField] private GameObject _rewardButton;
    [SerializeField] private Text _itemName;
    [SerializeField] private Text _damageItem;
    [SerializeField] private Text _delayAttackItem;
    [SerializeField] private Text _armorItem;
    [SerializeField] private Text _itemPrice;
    [SerializeField] private GameObject _goldIcon;
    [SerializeField] private Button _buyButton;
    [SerializeField] private Button _inAppButton;
    [SerializeField] private Text _buttonText;
    [SerializeField] private Text _cardStateInfoText;
    [SerializeField] private Text _notFoundInfoText;
    /// <summary>
    /// Set by CardConfiguration; the other methods read it, so they must run after a configuration.
    /// </summary>
    private ItemManagerAsset.Items _thisCardItem;
    private bool _purchased = false;
    private bool _equipped;
    /// <summary>
    /// The owned item that matches this card, or a catalog template if none is owned; Purchase adds
    /// this object to the owned items.
    /// </summary>
    private DZ_RPG_Engine.RPGGameObject _itemForEquip;
    private int _price;
    /// <summary>
    /// Gold the player lacks for this item, the price minus current gold; it is only computed on
    /// the for-sale branch.
    /// </summary>
    private int _goldForReward;

    private void Awake()
    {
        // Falls back to a Button on the card's own GameObject when none is assigned in the
        // inspector.
        if (_buyButton == null)
        {
            _buyButton = GetComponent<Button>();
        }
    }

    /// <summary>
    /// У игрока нет этого товара.
    /// </summary>
    public void CardNotFoundInfo()
    {
        // Hides every element of the card except the not-found text.
        _silverArenaIcon.SetActive(false);
        _goldArenaIcon.SetActive(false);
        _rewardButton.SetActive(false);
        _lockItem.SetActive(false);
        _itemName.gameObject.SetActive(false);
        _damageItem.gameObject.SetActive(false);
        _delayAttackItem.gameObject.SetActive(false);
        _armorItem.gameObject.SetActive(false);
        _itemPrice.gameObject.SetActive(false);
        _goldIcon.gameObject.SetActive(false);
        _buyButton.gameObject.SetActive(false);
        _inAppButton.gameObject.SetActive(false);
        _cardStateInfoText.gameObject.SetActive(false);
        _notFoundInfoText.gameObject.SetActive(true);
    }

    /// <summary>
    /// Настройка карточки товара в соответствии с данными о купленном товаре.
    /// </summary>
    public void CardConfiguration(ItemManagerAsset.Items item)
    {
        // Визуал карточек
        _silverArenaIcon.SetActive(false);
        _goldArenaIcon.SetActive(false);
        _notFoundInfoText.gameObject.SetActive(false);
        _rewardButton.SetActive(false);
        _cardStateInfoText.gameObject.SetActive(false);
        _buyButton.gameObject.SetActive(true);
        // Clearing the listeners first keeps a reconfigured card from firing Purchase or EquipItem
        // left over from an earlier configuration.
        _buyButton.onClick.RemoveAllListeners();
        _inAppButton.gameObject.SetActive(false);

        // Reset here because LoaderOfType only ever sets them to true.
        _purchased = false;
        _equipped = false;

        _thisCardItem = item;
        _itemName.gameObject.SetActive(true);
        _itemName.text = XLocalization.Get(_thisCardItem.ItemName);
        _itemPrice.gameObject.SetActive(true);
        _lockItem.SetActive(false);

        // SubType is used as the appearance number by which both owned items and catalog templates
        // are matched.
        LoaderOfType(_thisCardItem.SubType);

        // Owned items show no price; an owned item worn by the main character shows the equipped
        // text instead of a button.
        if (_purchased)
        {
            _itemPrice.gameObject.SetActive(false);
            _goldIcon.SetActive(false);

            if (_equipped)
            {
                _buyButton.gameObject.SetActive(false);
                _notFoundInfoText.gameObject.SetActive(true);
                _notFoundInfoText.text = XLocalization.Get("equipped");
            }
            else
            {
                _buyButton.gameObject.SetActive(true);
                _buyButton.onClick.AddListener(EquipItem);
                _buttonText.text = XLocalization.Get("equip");
            }
        }
        // Заблокировано, т.к требуется арена
        else if (BattleGenerator.TournamentAdapterStatic.GetCurrentBattle(0).ArenaNum < item.RequiredRating)
        {
            // Locked when the current battle's arena number is below the item's RequiredRating;
            // the price is still shown, but there is no button.
            _lockItem.SetActive(true);
            _price = _thisCardItem.Price;
            _itemPrice.text = "" + _price;
            _goldIcon.SetActive(true);
            _buyButton.gameObject.SetActive(false);
            _cardStateInfoText.gameObject.SetActive(true);
            _cardStateInfoText.text = XLocalization.Get("need_more_glory");

            // RequiredRating 2 shows the silver arena icon and 3 shows the gold one; other values
            // show neither.
            if (_thisCardItem.RequiredRating == 2)
            {
                _silverArenaIcon.SetActive(true);
            }
            else if (_thisCardItem.RequiredRating == 3)
            {
                _goldArenaIcon.SetActive(true);
            }
        }
        else
        {
            _price = _thisCardItem.Price;
            _itemPrice.text = "" + _price;
            _goldIcon.SetActive(true);

            // For example, a price of 500 with 320 gold gives 180, which a rewarded video would
            // add; an affordable item gives zero or less.
            _goldForReward = _price - GameData.GetGameData().CurrentGold;

            if (BuyCardCheck())
            {
                _buyButton.gameObject.SetActive(true);
                _buyButton.onClick.AddListener(Purchase);
                _buttonText.text = XLocalization.Get("buy");
                _cardStateInfoText.gameObject.SetActive(false);
            }
            else
            {
                _buyButton.gameObject.SetActive(false);
                // Without enough gold, the buy button is replaced by the in-app button.
                _inAppButton.gameObject.SetActive(true);
            }
        }
    }

    public void RewardButtonWork()
    {
        // Both checks show a dialog and return before any ad is requested; the video's completion
        // callback is GiveBonusGold.
        if (AdsManager.IsInternetConection() == false)
        {
            MessagesManager.ShowDialog(XLocalization.Get("internetErrorTitle"), XLocalization.Get("in-apps-internet-description"));
            return;
        }
        if (AdsManager.IsReadyRewardedVideoStatic(PrilaVo.AdvertisingManager.UnityPlacementIDs.getItemMarket) == false)
        {
            MessagesManager.ShowDialog(XLocalization.Get("in-apps-ad-not-found"), XLocalization.Get("in-apps-ad-not-found-description"));
            return;
        }
        AdsManager.Instance.ShowRewardedVideo(GiveBonusGold, PrilaVo.AdvertisingManager.UnityPlacementIDs.getItemMarket);
    }

    public void GiveBonusGold()
    {
        MediatorUnityAnalytics.SendEvent("RV_getItemMarket", AnalyticEventOnBtnUp.dictionryForAnalityc);
        StaticCharacterCustomizator.Unload();
        // Adds exactly the shortfall, so in the example above Purchase leaves the player at zero
        // gold: 320 + 180 - 500 = 0.
        GameData.GetGameData().CurrentGold += _goldForReward;
        StaticCharacterCustomizator.Save();
        _rewardButton.SetActive(false);
        Purchase();
    }

    private bool BuyCardCheck()
    {
        // Affordable when gold is at least the price, so gold equal to the price buys the item.
        return GameData.GetGameData().CurrentGold >= _price;
    }

    /// <summary>
    /// Покупка и надевание купленного товара.
    /// </summary>
    public void Purchase()
    {
        // Purchase does not check gold itself; it relies on BuyCardCheck having shown the button
        // or on GiveBonusGold having covered the shortfall. Gold and owned items change between
        // StaticCharacterCustomizator.Unload and Save, the same bracket GiveBonusGold uses.
        StaticCharacterCustomizator.Unload();
        GameData.GetGameData().CurrentGold -= _price;
        GameData.GetGameData().AddPurchasedItem(_itemForEquip);
        StaticCharacterCustomizator.Save();

        MediatorUnityAnalytics.SendEvent("Market_Buy_" + _thisCardItem.ItemName, AnalyticEventOnBtnUp.dictionryForAnalityc);

        // The button switches from buying to equipping, though EquipItem at the end hides it
        // again.
        _buyButton.onClick.RemoveListener(Purchase);
        _buyButton.onClick.AddListener(EquipItem);
        _buyButton.gameObject.SetActive(true);
        _buttonText.text = XLocalization.Get("equip");
        _itemPrice.text = XLocalization.Get("purchased");

        // Runs ItemCardPanelManager's count check after the owned items change and before
        // equipping.
        ItemCardPanelManager.Instance.ItemsCountCheck();
        EquipItem();
    }

    /// <summary>
    /// Надеть конкретный предмет.
    /// </summary>
    private void EquipItem()
    {
        // EquipItem is called both from the equip button and at the end of Purchase.
        StaticCharacterCustomizator.ClothObject(_itemForEquip);
        StaticCharacterCustomizator.Save();
        _buyButton.gameObject.SetActive(false);
        _notFoundInfoText.gameObject.SetActive(true);
        _notFoundInfoText.text = XLocalization.Get("equipped");
        _itemPrice.gameObject.SetActive(false);
    }

    /// <summary>
    /// Загрузка данных о купленных у игрока предметах. 
    /// </summary>
    private void LoaderOfType(int appierance)
    {
        StaticCharacterCustomizator.Unload();
        DZ_RPG_Engine.RPGGameObject[] rPGGameObjects = GameData.GetGameData().GetPurchasedItems();
        _itemForEquip = null;

        // Matches on item type and appearance; if several owned items match, the last one wins,
        // and _purchased becomes true.
        foreach (DZ_RPG_Engine.RPGGameObject rPGGameObject in rPGGameObjects)
        {
            if (ExtensionItemType.ConvertToItemType(rPGGameObject) == _thisCardItem.ItemInnerType && rPGGameObject.Appearance == appierance)
            {
                _purchased = true;
                _itemForEquip = rPGGameObject;
            }
        }

        // When nothing is owned, each type takes a catalog template by appearance: oneHand an axe,
        // twoHand a halberd, shield a shield weapon, and armor a cloth item.
        switch (_thisCardItem.ItemInnerType)
        {
            case ItemType.oneHand: // Одноручный топор
                {
                    if (_itemForEquip == null)
                    {
                        _itemForEquip = DZ_RPG_Engine.RPGObjectsAsset.Instance.GetWeapon(appierance, DZ_RPG_Engine.WeaponType.axe);
                    }

                    DZ_RPG_Engine.Weapon item = _itemForEquip as DZ_RPG_Engine.Weapon;
                    _armorItem.gameObject.SetActive(false);
                    _damageItem.gameObject.SetActive(true);
                    // Damage is Mass times Length, and attack delay is half the square root of
                    // Mass. For example, Mass 4 and Length 2 give damage 8 and a 1.0 s delay.
                    _damageItem.text = "" + (item.Mass * item.Length);
                    _delayAttackItem.gameObject.SetActive(true);
                    _delayAttackItem.text = string.Format("{0:0.0} s", System.Math.Sqrt(item.Mass) / 2);
                    break;
                }
            case ItemType.twoHand: // Двуручный топор
                {
                    if (_itemForEquip == null)
                    {
                        _itemForEquip = DZ_RPG_Engine.RPGObjectsAsset.Instance.GetWeapon(appierance, DZ_RPG_Engine.WeaponType.halberd);
                    }

                    DZ_RPG_Engine.Weapon item = _itemForEquip as DZ_RPG_Engine.Weapon;
                    _armorItem.gameObject.SetActive(false);
                    _damageItem.gameObject.SetActive(true);
                    _damageItem.text = "" + (item.Mass * item.Length);
                    _delayAttackItem.gameObject.SetActive(true);
                    // Same formulas as oneHand, but the delay keeps two decimals, for example 1.00
                    // s.
                    _delayAttackItem.text = string.Format("{0:0.00} s", System.Math.Sqrt(item.Mass) / 2);
                    break;
                }
            case ItemType.shield: // Щит
                {
                    if (_itemForEquip == null)
                    {
                        _itemForEquip = DZ_RPG_Engine.RPGObjectsAsset.Instance.GetWeapon(appierance, DZ_RPG_Engine.WeaponType.shield);
                    }

                    DZ_RPG_Engine.Weapon item = _itemForEquip as DZ_RPG_Engine.Weapon;
                    _damageItem.gameObject.SetActive(false);
                    _delayAttackItem.gameObject.SetActive(false);
                    _armorItem.gameObject.SetActive(true);
                    // A shield shows its Mass as its armor value.
                    _armorItem.text = "" + item.Mass;
                    break;
                }
            case ItemType.armor: // Броня
                {
                    if (_itemForEquip == null)
                    {
                        _itemForEquip = DZ_RPG_Engine.RPGObjectsAsset.Instance.GetCloth(appierance);
                    }

                    DZ_RPG_Engine.ClothArmor item = _itemForEquip as DZ_RPG_Engine.ClothArmor;
                    _damageItem.gameObject.SetActive(false);
                    _delayAttackItem.gameObject.SetActive(false);
                    _armorItem.gameObject.SetActive(true);
                    _armorItem.text = "" + item.ArmorPower;
                    break;
                }
        }

        // The item counts as equipped when its carrier is the main character from the game data.
        if (_itemForEquip.CarredBy == GameData.GetGameData().MainCharacter)
        {
            _equipped = true;
        }

        // The item is passed to ClothObject even when it is not owned; EquipItem uses the same
        // call.
        StaticCharacterCustomizator.ClothObject(_itemForEquip);

        // When nothing is in either the upper left hand or the right hand, every owned axe is
        // passed to ClothObject in turn.
        if (StaticCharacterCustomizator.HasObjectIn(DZ_RPG_Engine.CarringType.upperLeftHand) == null && StaticCharacterCustomizator.HasObjectIn(DZ_RPG_Engine.CarringType.rightHand) == null)
        {
            DZ_RPG_Engine.RPGGameObject[] rPGGameObjectsWeapons = GameData.GetGameData().GetPurchasedItems();
            foreach (DZ_RPG_Engine.RPGGameObject obj in rPGGameObjectsWeapons)
            {
                if (obj is DZ_RPG_Engine.Weapon && (obj as DZ_RPG_Engine.Weapon).Weapon_Type == DZ_RPG_Engine.WeaponType.axe)
                {
                    StaticCharacterCustomizator.ClothObject(obj);
                }
            }
        }
    }
}
