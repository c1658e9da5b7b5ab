using System;
using System.Collections.Generic;

namespace DZ_RPG_Engine
{
    /// <summary>
    /// What a human carries, one item a slot.
    /// </summary>
    [Serializable]
    public class ClosedOnHuman
    {
        private HumanCharacter _owner;
        private List<CarringObject> _allCarringObjects = new List<CarringObject>();

        public ClosedOnHuman(HumanCharacter owner)
        {
            _owner = owner;
        }

        public List<CarringObject> AllCarringObjects => _allCarringObjects;

        /// <summary>
        /// False when the item is null or the slot is taken; else the owner carries it there.
        /// </summary>
        public bool TryCarryObject(CarringType slot, RPGGameObject item)
        {
            if (item == null)
            {
                return false;
            }
            foreach (CarringObject carring in _allCarringObjects)
            {
                if (carring.UsedClosingType == slot)
                {
                    return false;
                }
            }
            _allCarringObjects.Add(new CarringObject(slot, item));
            item.CarredBy = _owner;
            return true;
        }

        /// <summary>
        /// Frees the item's slot; null or an item not carried here does nothing.
        /// </summary>
        public void Breake(RPGGameObject item)
        {
            if (item == null)
            {
                return;
            }
            int removed = _allCarringObjects.RemoveAll(carring => carring.CarredRPGGameObject == item);
            if (removed > 0)
            {
                item.CarredBy = null;
            }
        }
    }
}
