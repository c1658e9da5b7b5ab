using DZ_RPG_Engine;
using UnityEngine;

/// <summary>
/// Dresses GameData's main character and shows it in the scene.
/// </summary>
public static class StaticCharacterCustomizator
{
    private static GameObject _shownCharacter;

    /// <summary>
    /// Shows the main character at pos/rot, in place of the one shown before: an object named
    /// "Character" with a child per carried item ("Weapon 3", "Shield 1", "Armor 2").
    /// </summary>
    public static void LoadCharOnScene(Vector3 pos, Quaternion rot)
    {
        if (_shownCharacter != null)
        {
            Object.Destroy(_shownCharacter);
        }
        _shownCharacter = new GameObject("Character");
        foreach (CarringObject carried in GameData.GetGameData().MainCharacter.ClosedOnHuman.AllCarringObjects)
        {
            RPGGameObject item = carried.CarredRPGGameObject;
            string kind = "Armor";
            if (item is Weapon)
            {
                kind = (item as Weapon).Weapon_Type == WeaponType.Shield ? "Shield" : "Weapon";
            }
            GameObject itemObject = new GameObject(kind + " " + item.Appearance);
            itemObject.transform.SetParent(_shownCharacter.transform);
        }
        // Placed after its children are added, so they stand where it stands.
        _shownCharacter.transform.position = pos;
        _shownCharacter.transform.rotation = rot;
    }

    /// <summary>
    /// Puts the item on the main character in its slot, in place of what was there; a two-handed
    /// weapon also frees the shield's hand.
    /// </summary>
    public static void ClothObject(RPGGameObject item)
    {
        ClosedOnHuman closed = GameData.GetGameData().MainCharacter.ClosedOnHuman;
        CarringType slot = CarringType.Body;
        Weapon weapon = item as Weapon;
        if (weapon != null)
        {
            slot = weapon.Weapon_Type == WeaponType.Shield ? CarringType.rightHand : CarringType.MeleeWeapon;
            if (weapon.Weapon_Type == WeaponType.TwoHanded)
            {
                closed.Breake(HasObjectIn(CarringType.rightHand));
            }
        }
        closed.Breake(HasObjectIn(slot));
        closed.TryCarryObject(slot, item);
    }

    /// <summary>
    /// What the main character carries in the slot, or null.
    /// </summary>
    public static RPGGameObject HasObjectIn(CarringType slot)
    {
        foreach (CarringObject carried in GameData.GetGameData().MainCharacter.ClosedOnHuman.AllCarringObjects)
        {
            if (carried.UsedClosingType == slot)
            {
                return carried.CarredRPGGameObject;
            }
        }
        return null;
    }

    public static void Save()
    {
        GameData.GetGameData().Save();
    }

    /// <summary>
    /// Drops unsaved changes: the next GameData access reads the save again.
    /// </summary>
    public static void Unload()
    {
        GameData.Unload();
    }
}
