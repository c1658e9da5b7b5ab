/// <summary>
/// The armory card panel's filter: every item, those still to buy, or those bought.
/// </summary>
public enum ItemCardPanelManagerStates
{
    All,
    Store,
    Equip
}
