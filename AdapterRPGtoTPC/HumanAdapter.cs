using System;
using DZ_RPG_Engine;
using TPC_Controller;
using UnityEngine;

namespace AdapterRPGtoTPC
{
    /// <summary>
    /// Joins a body to its character; the controller's combat calls Kill when the character dies.
    /// </summary>
    public class HumanAdapter : MonoBehaviour
    {
        public static event Action<HumanCharacter, HumanCharacter> OnKillingHum;

        private bool _killed;

        public HumanCharacter HumanRPGObject { get; set; }

        /// <summary>
        /// Health to 0, then OnKillingHum(killer, this character); a second call does nothing.
        /// </summary>
        public void Kill(HumanCharacter killer)
        {
            if (_killed)
            {
                return;
            }
            _killed = true;
            HumanRPGObject.CurrentHealth = 0;
            OnKillingHum?.Invoke(killer, HumanRPGObject);
        }

        private void OnDestroy()
        {
            RPGGOTransformsManager.Unregister(transform);
            if (ReferenceEquals(TPCStaticActionListner.TPCTransform, transform))
            {
                TPCStaticActionListner.TPCTransform = null;
            }
        }
    }
}
