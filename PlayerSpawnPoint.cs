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

        humanData.CurrentHealth = humanData.MaxHealth;
        
        TPC_Controller.DZInteractiveObject.InteractiveObject gameObject = AdapterRPGtoTPC.SpawnerRPGObjects.Spawn(humanData);

        foreach (var b in gameObject.ObjTransform.parent
            .GetComponentsInChildren<Transform>())
        {
            if (b.name == "mixamorig:Head" && b.GetComponent<Rigidbody>() != null)
            {
                b.gameObject.tag = "Player";
                break;
            }
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
