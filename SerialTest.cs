/*
 * Drops the cached GameData singleton when destroyed, so the next GetGameData call reloads the
 * save file or starts fresh.
 */
using System.Runtime.Serialization.Formatters.Binary;
using DZ_RPG_Engine;
using UnityEngine;
using UnityEngine.UI;


public class SerialTest : MonoBehaviour {
	
	
	void Start () {
		
	}

	void OnDestroy()
	{
		GameData.Unload();
	}

	void Save()
	{
		GameData.GetGameData().Save();
	}
}
