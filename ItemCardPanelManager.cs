/*
 * Browses item cards one at a time across four categories in a fixed order, one-hand, two-hand,
 * shields, armor, with the list filtered by mode: every catalogue item (All), only unbought ones
 * (Store) or only bought ones (Equip). LoadingCards rebuilds the list and shows its first card;
 * ChangeCard steps back or forward and, past either end, switches ArmoryManager to the
 * neighbouring category. The mode buttons raise their events, store the mode and ask the armory to
 * re-enter its current state. While an in-app window is open game data is unloaded, and on close
 * the current card is redrawn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemCardPanelManager : MonoBehaviour
{
    [SerializeField]
    private GameObject _previousButton;
    [SerializeField]
    private GameObject _nextButton;
    [SerializeField]
    private ItemCardBase _cardInfo;
    [SerializeField]
    private ArmoryManager _armoryManager;
    [SerializeField]
    Text _oneHandCounterText;
    [SerializeField]
    Text _twoHandCounterText;
    [SerializeField]
    Text _shieldCounterText;
    [SerializeField]
    Text _armorCounterText;

    /// <summary>
    /// Position of the shown card; ChangeCard moves it before reading, so callers leave it one
    /// above the target to step back or one below to step forward.
    /// </summary>
    private int _listIndex;
    private ItemCardPanelManagerStates _itemCardPanelManagerState;
    public static ItemCardPanelManager Instance;
    private List<ItemManagerAsset.Items> _itemsList;

    public delegate void OnAllDelegate();
    public event OnAllDelegate OnAllEvent;
    public delegate void OnStoreDelegate();
    public event OnStoreDelegate OnStoreEvent;
    public delegate void OnEquipDelegate();
    public event OnEquipDelegate OnEquipEvent;

    public ItemCardPanelManagerStates ItemCardPanelManagerState
    {
        set { _itemCardPanelManagerState = value; }
        get { return _itemCardPanelManagerState; }
    }
    void Awake()
    {
        _itemsList = new List<ItemManagerAsset.Items>();
        // Starts at 1 so the first ChangeCard(true) lands on 0.
        _listIndex = 1;
        Instance = this;
    }
    void OnEnable()
    {
        InAppsManager.OnStartManager += Unload;
        InAppsManager.OnEndManager += OnUpdateStore;
    }
    void OnDisable()
    {
        InAppsManager.OnStartManager -= Unload;
        InAppsManager.OnEndManager -= OnUpdateStore;
    }
    private void Unload()
    {
        GameData.Unload();
    }
    public void GoToRequiredItemWithAppierance(ArmoryManager.ArmoryState armoryState, int requiredAppierance)
    {
        if (_armoryManager.ArmoryCurrentState != armoryState)
        {
            // The search below runs over _itemsList as it stands after the state change.
            _armoryManager.GoToRequiredState(armoryState);
        }
        for (int i = 0; i < _itemsList.Count; i++)
        {
            if (_itemsList[i].SubType == requiredAppierance)
            {
                // One below the match because ChangeCard(false) increments first, e.g. match at 3
                // → 2 → shows 3; with no matching SubType nothing changes.
                _listIndex = i - 1;
                ChangeCard(false);
                break;
            }
        }
    }
    public void GoToRequiredItem(ArmoryManager.ArmoryState armoryState, int positionInList)
    {
        if (_armoryManager.ArmoryCurrentState != armoryState)
        {
            _armoryManager.GoToRequiredState(armoryState);
        }
        // ChangeCard(false) adds one back, so the card shown is at positionInList, counted from
        // zero.
        _listIndex = positionInList - 1;
        ChangeCard(false);
    }

    public void OnUpdateStore()
    {
        // Stepping back then forward redraws the same card, e.g. index 2 → 1 → 2, after a purchase
        // window closes.
        _listIndex--;
        ChangeCard(false);
    }

    /// <summary>
    /// Labels each category with its localized name and purchased/total counts, e.g. "shields 2/5";
    /// purchased counts one per entry GetPurchasedItemsWithType returns.
    /// </summary>
    public void ItemsCountCheck()
    {
        int oneHandValue = ItemManagerAsset.Instance.GetPurchasedItemsWithType(ItemType.oneHand).Count;
        int oneHandMaxValue = ItemManagerAsset.Instance.GetAllItemsWithType(ItemType.oneHand).Count;
        _oneHandCounterText.text = string.Format("{0} {1}/{2}",XLocalization.Get("one-handed_weapons"), oneHandValue, oneHandMaxValue);

        int twoHandValue = ItemManagerAsset.Instance.GetPurchasedItemsWithType(ItemType.twoHand).Count;
        int twoHandMaxValue = ItemManagerAsset.Instance.GetAllItemsWithType(ItemType.twoHand).Count;
        _twoHandCounterText.text = string.Format("{0} {1}/{2}",XLocalization.Get("two-handed_weapons"), twoHandValue, twoHandMaxValue);

        int shieldValue = ItemManagerAsset.Instance.GetPurchasedItemsWithType(ItemType.shield).Count;
        int shieldMaxValue = ItemManagerAsset.Instance.GetAllItemsWithType(ItemType.shield).Count;
        _shieldCounterText.text = string.Format("{0} {1}/{2}",XLocalization.Get("shields"), shieldValue, shieldMaxValue);

        int armorValue = ItemManagerAsset.Instance.GetPurchasedItemsWithType(ItemType.armor).Count;
        int armorMaxValue = ItemManagerAsset.Instance.GetAllItemsWithType(ItemType.armor).Count;
        _armorCounterText.text = string.Format("{0} {1}/{2}",XLocalization.Get("armors"), armorValue, armorMaxValue);
    }

    public void LoadingCards(ItemType itemType)
    {
        _itemsList.Clear();
        _listIndex = 1;
        // Each reload starts from index 1 and unloads StaticCharacterCustomizator before the list
        // is built.
        StaticCharacterCustomizator.Unload();
        ItemsCountCheck();
        switch (_itemCardPanelManagerState)
        {
            case ItemCardPanelManagerStates.All:
                _itemsList = ItemManagerAsset.Instance.GetAllItemsWithType(itemType);
                break;
            case ItemCardPanelManagerStates.Store:

                _itemsList = ItemManagerAsset.Instance.GetAllItemsWithType(itemType);
                List<ItemManagerAsset.Items> buyingItems = ItemManagerAsset.Instance.GetPurchasedItemsWithType(itemType);
                // Walks from the end so removals do not shift the entries still to be visited.
                for (int i = _itemsList.Count - 1; i >= 0; i--)
                {
                    ItemManagerAsset.Items listedItem = _itemsList[i];
                    foreach (ItemManagerAsset.Items item in buyingItems)
                    {
                        // Struct Equals compares all five fields, so an entry is dropped when a
                        // purchased entry matches it on type, rating, subtype, name and price.
                        if (item.Equals(listedItem))
                        {
                            _itemsList.Remove(listedItem);
                        }
                    }
                }
                break;
            case ItemCardPanelManagerStates.Equip:
                // One entry per purchased object, so an object GetPurchasedItems returns twice
                // appears twice.
                _itemsList = ItemManagerAsset.Instance.GetPurchasedItemsWithType(itemType);
                break;
        }
        ChangeCard(true);
    }

    public void ChangeCard(bool previous)
    {
        if (previous)
        {
            _listIndex--;
            // Stepping back onto the last armor card hides next; every other landing shows it.
            if (_listIndex == _itemsList.Count - 1 && _armoryManager.ArmoryCurrentState == ArmoryManager.ArmoryState.armors)
            {
                _nextButton.SetActive(false);
            }
            else
            {
                _nextButton.SetActive(true);
            }
            if (_listIndex >= 0)
            {
                if (_listIndex == 0)
                {
                    if (_armoryManager.ArmoryCurrentState == ArmoryManager.ArmoryState.oneHandWeapons)
                    {
                        _previousButton.SetActive(false);
                    }
                    else
                    {
                        _previousButton.SetActive(true);
                    }
                }
            }
            else
            {
                // Past the front the previous category is entered at its last card; one-hand has
                // no earlier category, so nothing switches there.
                if (_armoryManager.ArmoryCurrentState != ArmoryManager.ArmoryState.oneHandWeapons)
                {
                    switch (_armoryManager.ArmoryCurrentState)
                    {
                        case ArmoryManager.ArmoryState.twoHandWeapons:
                            _armoryManager.OnOneHand();
                            // Count is read after OnOneHand, so it refers to _itemsList as left by
                            // that call.
                            _listIndex = _itemsList.Count - 1;
                            _previousButton.SetActive(true);
                            break;
                        case ArmoryManager.ArmoryState.shields:
                            _armoryManager.OnTwoHand();
                            _listIndex = _itemsList.Count - 1;
                            break;
                        case ArmoryManager.ArmoryState.armors:
                            _armoryManager.OnShield();
                            _listIndex = _itemsList.Count - 1;
                            break;
                    }
                }
            }
        }
        else
        {
            // Moving forward always leaves a card behind, so previous is shown.
            _listIndex++;            
            _previousButton.SetActive(true);
            if (_listIndex < _itemsList.Count)
            {
                if (_listIndex == _itemsList.Count - 1)
                {
                    if (_armoryManager.ArmoryCurrentState == ArmoryManager.ArmoryState.armors)
                    {
                        _nextButton.SetActive(false);
                    }
                    else
                    {
                        _nextButton.SetActive(true);
                    }
                }
            }
            else
            {
                // Past the end the next category is entered at index 0; armor has no next
                // category.
                if (_armoryManager.ArmoryCurrentState != ArmoryManager.ArmoryState.armors)
                {
                    switch (_armoryManager.ArmoryCurrentState)
                    {
                        case ArmoryManager.ArmoryState.oneHandWeapons:
                            _armoryManager.OnTwoHand();
                            _listIndex = 0;
                            break;
                        case ArmoryManager.ArmoryState.twoHandWeapons:
                            _armoryManager.OnShield();
                            _listIndex = 0;
                            break;
                        case ArmoryManager.ArmoryState.shields:
                            _armoryManager.OnArmor();
                            _listIndex = 0;
                            break;
                    }
                }
            }
        }

        // An empty category shows a placeholder card. _listIndex is not reset here, so the next
        // step starts from wherever it is.
        if (_itemsList.Count <= 0)
        {
            _cardInfo.CardNotFoundInfo();
            if (_armoryManager.ArmoryCurrentState == ArmoryManager.ArmoryState.armors)
            {
                _nextButton.SetActive(false);
            }
            else
            {
                _nextButton.SetActive(true);
            }

            if (_armoryManager.ArmoryCurrentState == ArmoryManager.ArmoryState.oneHandWeapons)
            {
                _previousButton.SetActive(false);
            }
            else
            {
                _previousButton.SetActive(true);
            }
        }
        else
        {
            // The index is never wrapped; the buttons are hidden at the first one-hand card and at
            // the last armor card.
            _cardInfo.CardConfiguration(_itemsList[_listIndex]);
            // At index 0 or below, previous is hidden only in the one-hand category.
            if (_listIndex <= 0)
            {
                if (_armoryManager.ArmoryCurrentState == ArmoryManager.ArmoryState.oneHandWeapons)
                {
                    _previousButton.SetActive(false);
                }
                else
                {
                    _previousButton.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Listeners are notified before the mode changes and the list is reloaded.
    /// </summary>
    public void OnAll()
    {
        if (OnAllEvent != null)
        {
            OnAllEvent();
        }
        ChangeArmoryState(ItemCardPanelManagerStates.All);
    }

    public void OnStore()
    {
        if (OnStoreEvent != null)
        {
            OnStoreEvent();
        }
        ChangeArmoryState(ItemCardPanelManagerStates.Store);
    }

    public void OnEquip()
    {
        if (OnEquipEvent != null)
        {
            OnEquipEvent();
        }
         ChangeArmoryState(ItemCardPanelManagerStates.Equip);
    }

    /// <summary>
    /// The mode is stored first because LoadingCards filters by it; the armory is then asked to
    /// re-enter the state it already has.
    /// </summary>
    private void ChangeArmoryState(ItemCardPanelManagerStates itemCardPanelManagerState)
    {
        switch (itemCardPanelManagerState)
        {
            case ItemCardPanelManagerStates.All:
                _itemCardPanelManagerState = ItemCardPanelManagerStates.All;
                break;
            case ItemCardPanelManagerStates.Store:
                _itemCardPanelManagerState = ItemCardPanelManagerStates.Store;
                break;
            case ItemCardPanelManagerStates.Equip:
                _itemCardPanelManagerState = ItemCardPanelManagerStates.Equip;
                break;
        }

        _armoryManager.ChangeArmoryState(_armoryManager.ArmoryCurrentState);
    }
}
