using System;

namespace DZ_RPG_Engine
{
    /// <summary>
    /// Worn armour.
    /// </summary>
    [Serializable]
    public class ClothArmor : RPGGameObject
    {
        public float ArmorPower;
    }
}
