/*
 * Places the saved main character at this transform when the scene starts. It sets faction mask 1,
 * position, rotation and full health, then spawns it through AdapterRPGtoTPC.SpawnerRPGObjects.
 * Finally it tags the spawned rig's "mixamorig:Head" bone as "Player", but only if that bone has a
 * Rigidbody.
 */
using TPC_Controller;
using UnityEngine;

public class PlayerSpawnPoint : MonoBehaviour
{
    void Start()
    {
        Spawn(GameData.GetGameData().MainCharacter);
    }
        
    public void Spawn(DZ_RPG_Engine.HumanCharacter humanData)
    {
        humanData.FractionMask = 1;
        
        humanData.Position = transform.position;
        humanData.Orientation = transform.rotation;

        // Health is refilled before spawning, so the character enters each battle at full health.
        humanData.CurrentHealth = humanData.MaxHealth;
        
        TPC_Controller.DZInteractiveObject.InteractiveObject interactiveObject = AdapterRPGtoTPC.SpawnerRPGObjects.Spawn(humanData);

        // The search starts at the spawned object's parent, so sibling hierarchies are included.
        // Only the first matching bone is tagged.
        foreach (var bone in interactiveObject.ObjTransform.parent
            .GetComponentsInChildren<Transform>())
        {
            if (bone.name == "mixamorig:Head" && bone.GetComponent<Rigidbody>() != null)
            {
                bone.gameObject.tag = "Player";
                break;
            }
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
