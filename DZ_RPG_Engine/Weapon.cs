using System;

namespace DZ_RPG_Engine
{
    /// <summary>
    /// A weapon or shield: its attack power is Mass × Length, a shield's armour is its Mass.
    /// </summary>
    [Serializable]
    public class Weapon : RPGGameObject
    {
        public WeaponType Weapon_Type;
        public float Mass;
        public float Length;
    }
}
