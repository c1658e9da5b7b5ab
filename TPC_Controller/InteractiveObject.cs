using System.Collections.Generic;
using UnityEngine;

namespace TPC_Controller.DZInteractiveObject
{
    /// <summary>
    /// An object of the fight scene; GetAll lists the live ones in spawn order.
    /// </summary>
    public class InteractiveObject : MonoBehaviour
    {
        private static readonly List<InteractiveObject> _all = new List<InteractiveObject>();

        public Transform ObjTransform => transform;

        public static InteractiveObject[] GetAll()
        {
            return _all.ToArray();
        }

        private void OnEnable()
        {
            if (!_all.Contains(this))
            {
                _all.Add(this);
            }
        }

        private void OnDestroy()
        {
            _all.Remove(this);
        }
    }
}
