using System;
using UnityEngine;

namespace DZ_RPG_Engine
{
    /// <summary>
    /// A fighter: where it stands, its side, its stats and what it carries.
    /// </summary>
    [Serializable]
    public class HumanCharacter : RPGGameObject
    {
        public bool ControlledByPlayer;
        public int FractionMask;
        public Vector3 Position;
        public Quaternion Orientation;
        public float MaxHealth;
        public float CurrentHealth;
        public float MaxSterngth;
        public float MaxEndurence;
        public float CurrentEndurence;
        public float Weight;
        private ClosedOnHuman _closedOnHuman;

        /// <summary>
        /// baseParam is the starting MaxHealth, MaxSterngth and MaxEndurence; health and endurance start full.
        /// </summary>
        public HumanCharacter(Vector3 position, Quaternion orientation, int appearance, float baseParam, float weight)
        {
            Position = position;
            Orientation = orientation;
            Appearance = appearance;
            MaxHealth = baseParam;
            CurrentHealth = baseParam;
            MaxSterngth = baseParam;
            MaxEndurence = baseParam;
            CurrentEndurence = baseParam;
            Weight = weight;
            _closedOnHuman = new ClosedOnHuman(this);
        }

        public ClosedOnHuman ClosedOnHuman => _closedOnHuman;
    }
}
