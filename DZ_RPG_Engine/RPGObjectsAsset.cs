using UnityEngine;

namespace DZ_RPG_Engine
{
    /// <summary>
    /// The catalogue of weapons and armours, loaded from Resources; hands out a new item each call.
    /// </summary>
    public class RPGObjectsAsset : ScriptableObject
    {
        private static RPGObjectsAsset _instance;

        [SerializeField]
        private Weapon[] _weapons = new Weapon[0];
        [SerializeField]
        private ClothArmor[] _cloths = new ClothArmor[0];

        public static RPGObjectsAsset Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = Resources.Load<RPGObjectsAsset>("RPGObjectsAsset");
                }
                return _instance;
            }
        }

        /// <summary>
        /// A new weapon of this kind and look, or null when the catalogue has none.
        /// </summary>
        public Weapon GetWeapon(int appearance, WeaponType kind)
        {
            foreach (Weapon weapon in _weapons)
            {
                if (weapon.Appearance == appearance && weapon.Weapon_Type == kind)
                {
                    return new Weapon { Appearance = appearance, Weapon_Type = kind, Mass = weapon.Mass, Length = weapon.Length };
                }
            }
            return null;
        }

        /// <summary>
        /// A new armour of this look, or null when the catalogue has none.
        /// </summary>
        public ClothArmor GetCloth(int appearance)
        {
            foreach (ClothArmor cloth in _cloths)
            {
                if (cloth.Appearance == appearance)
                {
                    return new ClothArmor { Appearance = appearance, ArmorPower = cloth.ArmorPower };
                }
            }
            return null;
        }
    }
}
