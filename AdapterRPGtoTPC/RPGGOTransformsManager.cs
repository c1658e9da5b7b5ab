using System.Collections.Generic;
using DZ_RPG_Engine;
using UnityEngine;

namespace AdapterRPGtoTPC
{
    /// <summary>
    /// Links each spawned character to its body's transform, both ways.
    /// </summary>
    public static class RPGGOTransformsManager
    {
        private static readonly Dictionary<RPGGameObject, Transform> _transforms = new Dictionary<RPGGameObject, Transform>();
        private static readonly Dictionary<Transform, RPGGameObject> _objects = new Dictionary<Transform, RPGGameObject>();

        /// <summary>
        /// Links the body to the object, in place of the object's earlier body.
        /// </summary>
        public static void Register(Transform body, RPGGameObject rpgGameObject)
        {
            Transform earlier;
            if (_transforms.TryGetValue(rpgGameObject, out earlier))
            {
                _objects.Remove(earlier);
            }
            _transforms[rpgGameObject] = body;
            _objects[body] = rpgGameObject;
        }

        public static void Unregister(Transform body)
        {
            RPGGameObject rpgGameObject;
            if (!_objects.TryGetValue(body, out rpgGameObject))
            {
                return;
            }
            _objects.Remove(body);
            _transforms.Remove(rpgGameObject);
        }

        /// <summary>
        /// The body of the object, or null when it has none.
        /// </summary>
        public static Transform GetTransform(RPGGameObject rpgGameObject)
        {
            Transform body;
            if (rpgGameObject == null || !_transforms.TryGetValue(rpgGameObject, out body))
            {
                return null;
            }
            return body;
        }

        /// <summary>
        /// The object of the body, or null when it has none.
        /// </summary>
        public static RPGGameObject GetRPGGO(Transform body)
        {
            RPGGameObject rpgGameObject;
            if (ReferenceEquals(body, null) || !_objects.TryGetValue(body, out rpgGameObject))
            {
                return null;
            }
            return rpgGameObject;
        }
    }
}
