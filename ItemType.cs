/// <summary>
/// The armory's item categories; kept in this order, the remote catalogue stores them as numbers.
/// </summary>
public enum ItemType
{
    oneHand,
    twoHand,
    shield,
    armor
}
