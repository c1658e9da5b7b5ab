namespace DZ_RPG_Engine
{
    /// <summary>
    /// Where a human carries an item: the weapon hand, the shield's hand, or worn on the body.
    /// </summary>
    public enum CarringType
    {
        MeleeWeapon = 0,
        InLeftHand = 0,
        upperLeftHand = 0,
        rightHand = 1,
        Body = 2
    }
}
