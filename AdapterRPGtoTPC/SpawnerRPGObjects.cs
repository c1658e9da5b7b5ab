using DZ_RPG_Engine;
using TPC_Controller;
using TPC_Controller.DZInteractiveObject;
using UnityEngine;

namespace AdapterRPGtoTPC
{
    /// <summary>
    /// Puts a character in the scene: a "Fighter" root with its "Body" and a placeholder "Model".
    /// </summary>
    public static class SpawnerRPGObjects
    {
        public static Human Spawn(HumanCharacter character)
        {
            GameObject root = new GameObject("Fighter");
            root.transform.position = character.Position;
            root.transform.rotation = character.Orientation;

            GameObject body = new GameObject("Body");
            body.transform.SetParent(root.transform, false);
            body.AddComponent<Animator>();
            // The adapter knows its character before the Human wakes.
            HumanAdapter adapter = body.AddComponent<HumanAdapter>();
            adapter.HumanRPGObject = character;
            RPGGOTransformsManager.Register(body.transform, character);
            Human human = body.AddComponent<Human>();

            // The model stands in for the art: a bare skeleton with the head bone PlayerSpawnPoint tags.
            GameObject model = new GameObject("Model");
            model.transform.SetParent(root.transform, false);
            GameObject head = new GameObject("mixamorig:Head");
            head.transform.SetParent(model.transform, false);
            head.AddComponent<Rigidbody>();

            if (character.ControlledByPlayer)
            {
                TPCStaticActionListner.TPCTransform = body.transform;
            }
            return human;
        }
    }
}
