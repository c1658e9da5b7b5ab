using UnityEngine;

/// <summary>
/// The armory's category tabs: each loads its items' cards into the card panel.
/// </summary>
public class ArmoryManager : MonoBehaviour
{
    public enum ArmoryState
    {
        oneHandWeapons,
        twoHandWeapons,
        shields,
        armors
    }

    [SerializeField]
    private ItemCardPanelManager _itemCardPanelManager;
    private ArmoryState _armoryCurrentState;

    public ArmoryState ArmoryCurrentState
    {
        get { return _armoryCurrentState; }
    }

    private void Start()
    {
        OnOneHand();
    }

    /// <summary>
    /// The armory closes: the cards' previews on the character, never saved, are dropped.
    /// </summary>
    private void OnDisable()
    {
        StaticCharacterCustomizator.Unload();
    }

    public void OnOneHand()
    {
        ChangeArmoryState(ArmoryState.oneHandWeapons);
    }

    public void OnTwoHand()
    {
        ChangeArmoryState(ArmoryState.twoHandWeapons);
    }

    public void OnShield()
    {
        ChangeArmoryState(ArmoryState.shields);
    }

    public void OnArmor()
    {
        ChangeArmoryState(ArmoryState.armors);
    }

    public void GoToRequiredState(ArmoryState armoryState)
    {
        ChangeArmoryState(armoryState);
    }

    /// <summary>
    /// Sets the category and refills the card panel's list at once (the panel reads it right after).
    /// </summary>
    public void ChangeArmoryState(ArmoryState armoryState)
    {
        _armoryCurrentState = armoryState;
        switch (armoryState)
        {
            case ArmoryState.oneHandWeapons:
                _itemCardPanelManager.LoadingCards(ItemType.oneHand);
                break;
            case ArmoryState.twoHandWeapons:
                _itemCardPanelManager.LoadingCards(ItemType.twoHand);
                break;
            case ArmoryState.shields:
                _itemCardPanelManager.LoadingCards(ItemType.shield);
                break;
            case ArmoryState.armors:
                _itemCardPanelManager.LoadingCards(ItemType.armor);
                break;
        }
    }
}
