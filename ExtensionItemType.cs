/// <summary>
/// Maps an RPG engine object to a catalogue ItemType: one-handed, two-handed and shield weapons map
/// to their own types, and anything else, including a weapon of any other WeaponType, falls back to
/// armor.
/// </summary>
public static class ExtensionItemType
{
    public static ItemType ConvertToItemType(this DZ_RPG_Engine.RPGGameObject item)
    {
        if (item is DZ_RPG_Engine.Weapon)
        {
            DZ_RPG_Engine.Weapon weapon = item as DZ_RPG_Engine.Weapon;
            switch (weapon.Weapon_Type)
            {
                case DZ_RPG_Engine.WeaponType.OneHanded:
                    return ItemType.oneHand;
                case DZ_RPG_Engine.WeaponType.TwoHanded:
                    return ItemType.twoHand;
                case DZ_RPG_Engine.WeaponType.Shield:
                    return ItemType.shield;
            }
        }
        return ItemType.armor;
    }
}
