/*
 * Holds the player's persistent state: the main character, progress, gold and purchased items. It
 * is a lazily created singleton. GetGameData returns the cached instance, or builds a default one
 * when no save file exists, or else deserializes the file with BinaryFormatter and relinks the
 * carried objects to the loaded character. Save overwrites the file with the whole object and then
 * raises OnSaved. Unload clears the cache so the next GetGameData call reads the disk again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using DZ_RPG_Engine;
using UnityEngine;

/// <summary>
/// BinaryFormatter writes every instance field, so new fields must be serializable. Static members
/// such as the events and _instance are not stored.
/// </summary>
[Serializable]
public class GameData
{

    private HumanCharacter _mainCharacter;
    
    private int _currentProgress;
    private int _currentGold;

    public static Action<int> OnGoldChanged;
    public static Action OnSaved;

    List<RPGGameObject> _purchasedItems = new List<RPGGameObject>();

    /// <summary>
    /// Changing this name makes existing saves invisible, so GetGameData would start from a fresh
    /// default.
    /// </summary>
    private const string _saveFileName = "gladiatorSaveFile_ver03.bin";
    private static GameData _instance;

    /// <summary>
    /// Only GetGameData creates instances. A new game gets a player-controlled character with one
    /// weapon, which is both recorded as purchased and placed in the left hand.
    /// </summary>
    protected GameData()
    {
        _mainCharacter = new HumanCharacter(Vector3.zero, new Quaternion(), 3, 10, 80);

        _mainCharacter.ControlledByPlayer = true;

        RPGGameObject sword = RPGObjectsAsset.Instance.GetWeapon(3, WeaponType.OneHand);
        AddPurchasedItem(sword);

        _mainCharacter.ClosedOnHuman.TryCarryObject(CarringType.InLeftHand, sword);
    }

    public HumanCharacter MainCharacter => _mainCharacter;

    
    public void AddPurchasedItem(RPGGameObject rpgGameObject)
    {
        _purchasedItems.Add(rpgGameObject);
    }

    public RPGGameObject[] GetPurchasedItems()
    {
        return _purchasedItems.ToArray();
    }
    

    public int CurrentProgress
    {
        get { return _currentProgress; }
        set
        {
            // Progress is clamped to 0..30 before comparing, so setting 35 while 30 is stored
            // raises no event.
            value = Mathf.Clamp(value, 0, 30);
            if (_currentProgress != value && OnRaitingChanged != null)
            {
                OnRaitingChanged(value);
            }

            _currentProgress = value;
        }
    }

    public int CurrentGold
    {
        get { return _currentGold; }
        set
        {
            // The field is assigned before the callback, so handlers that read CurrentGold see the
            // new value. Gold is not clamped here.
            if (_currentGold != value && OnGoldChanged != null)
            {
                _currentGold = value;
                OnGoldChanged(value);
            }

            _currentGold = value;
        }
    }

    public void Save()
    {
        IFormatter formatter = new BinaryFormatter();
        // FileMode.Create replaces any previous save file entirely.
        Stream stream = new FileStream(Path.Combine(Application.persistentDataPath, _saveFileName), FileMode.Create,
            FileAccess.Write, FileShare.None);
        formatter.Serialize(stream, this);
        stream.Close();

        // Raised only after the file is closed, so listeners such as MainCharacteraramsDelta
        // snapshot stats that are already on disk.
        if (OnSaved != null)
        {
            OnSaved();
        }
    }

    public static GameData GetGameData()
    {
        if (_instance != null)
        {
            return _instance;
        }

        if (!File.Exists(Path.Combine(Application.persistentDataPath, _saveFileName)))
        {
            _instance = new GameData();
        }

        // A freshly created default is returned without being written; the file first appears on
        // the next Save.
        if (_instance != null)
        {
            return _instance;
        }
        
        IFormatter formatter = new BinaryFormatter();
        Stream stream =
            new FileStream(Path.Combine(Application.persistentDataPath, _saveFileName), FileMode.Open,
                FileAccess.Read, FileShare.None);

        try
        {
            _instance = formatter.Deserialize(stream) as GameData;
        }
        finally
        {
            stream.Close();
        }

        // Sets each carried object's CarredBy back to the loaded main character.
        foreach (var carryObject in _instance._mainCharacter.ClosedOnHuman.AllCarringObjects)
        {
            carryObject.CarredRPGGameObject.CarredBy = _instance._mainCharacter;
        }
        
        return _instance;
    }

    /// <summary>
    /// The next GetGameData call reloads from disk, so any changes made since the last Save are
    /// dropped.
    /// </summary>
    public static void Unload()
    {
        _instance = null;
    }

    /// <summary>
    /// Raised by the CurrentProgress setter with the clamped new value.
    /// </summary>
    public static Action<int> OnRaitingChanged = null;
}
