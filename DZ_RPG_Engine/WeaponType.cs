namespace DZ_RPG_Engine
{
    /// <summary>
    /// The kind of a weapon: one member a kind, the other spellings are aliases of it.
    /// </summary>
    public enum WeaponType
    {
        OneHanded = 0,
        OneHand = 0,
        Sword = 0,
        Club = 0,
        axe = 0,
        TwoHanded = 1,
        halberd = 1,
        Shield = 2,
        shield = 2
    }
}
