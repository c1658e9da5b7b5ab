/*
 * Computes three derived combat figures, attack, block and speed, from the main character's
 * carried objects and strength. A saved set is taken on enable and again after every GameData
 * save. A current set is refreshed every half second. The two sets let a display such as
 * ShowerCharParamDelta show how unsaved equipment or stat changes differ from the saved ones.
 */
using DZ_RPG_Engine;
using UnityEngine;

public class MainCharacteraramsDelta : MonoBehaviour
{
    
    private float _savedStrength;
    private float _savedArmor;
    private float _savedSpeed;
    
    private float _currentStrength;
    private float _currentArmor;
    private float _currentSpeed;

    public float SavedStrength => _savedStrength;

    public float SavedArmor => _savedArmor;

    public float SavedSpeed => _savedSpeed;

    public float CurrentStrength => _currentStrength;

    public float CurrentArmor => _currentArmor;

    public float CurrentSpeed => _currentSpeed;

    void OnEnable()
    {
        SetSaved();
        // The first refresh happens immediately, then repeats every 0.5 s.
        InvokeRepeating("GetCurrent", 0, 0.5f);

        // Re-snapshots the saved values whenever GameData.Save finishes.
        GameData.OnSaved += SetSaved;
    }
    
    void OnDisable()
    {

        GameData.OnSaved -= SetSaved;
    }

    

    void SetSaved()
    {
        _savedStrength = GetAttackPower();
        _savedArmor = GetBlockPower();
        _savedSpeed = GetSpeed();
    }

    void GetCurrent()
    {
        _currentStrength = GetAttackPower();
        _currentArmor = GetBlockPower();
        _currentSpeed = GetSpeed();
    }


        
    /// <summary>
    /// Takes the largest Mass*Length among carried weapons and scales it by strength/10. For
    /// example, mass 2 and length 1.5 give 3, and strength 20 makes 6. With no weapon the result is
    /// 0.
    /// </summary>
    float GetAttackPower()
    {
        float maxWeaponPower = 0;
        foreach (var obj in GameData.GetGameData().MainCharacter.ClosedOnHuman.AllCarringObjects)
        {
            Weapon w = obj.CarredRPGGameObject as Weapon;
            if (w != null)
            {
                float weaponPower = w.Mass * w.Length;

                if (weaponPower > maxWeaponPower)
                {
                    maxWeaponPower = weaponPower;
                }
            }
        }

        return maxWeaponPower * (GameData.GetGameData().MainCharacter.MaxSterngth / 10);
    }

    /// <summary>
    /// Adds the heaviest carried weapon's mass to the ArmorPower of the last ClothArmor met in the
    /// loop; other object types are ignored.
    /// </summary>
    float GetBlockPower()
    {
        float weaponMass = 0;
        float armorPower = 0;

        // среди держимых объектов (пока только среди них, но по идее еще среди носимых)
        foreach (var obj in GameData.GetGameData().MainCharacter.ClosedOnHuman.AllCarringObjects)
        {
            Weapon w = obj.CarredRPGGameObject as Weapon;
            if (w != null)
            {
                float currentMass = w.Mass;

                if (currentMass > weaponMass)
                {
                    weaponMass = currentMass;
                }
            }

            ClothArmor armor = obj.CarredRPGGameObject as ClothArmor;
            if (armor != null)
            {
                armorPower = armor.ArmorPower;
            }
        } // foreach carring objects

        // Масса оружия увеличивает блок
        return weaponMass + armorPower;
    }

    /// <summary>
    /// Uses the largest square root of mass among weapons with positive length. It divides this by
    /// strength/10, clamps to 1..3 and inverts, so the result lies between 1/3 and 1. Mass 9 at
    /// strength 10 gives 3, so speed is about 0.33. With no weapon the clamp lifts 0 to 1, giving
    /// 1.
    /// </summary>
    float GetSpeed()
    {
        float maxMassRoot = 0;
        foreach (var obj in GameData.GetGameData().MainCharacter.ClosedOnHuman.AllCarringObjects)
        {
            Weapon w = obj.CarredRPGGameObject as Weapon;
            if (w != null)
            {
                float massRoot = Mathf.Sqrt(w.Mass);

                if (w.Length > 0f && massRoot > maxMassRoot)
                {
                    maxMassRoot = massRoot;
                }
            }
        }
        
        return 1/Mathf.Clamp(maxMassRoot / (GameData.GetGameData().MainCharacter.MaxSterngth / 10), 1, 3);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
