/*
 * Pairs one carried item with the slot it takes in ClosedOnHuman's list. Both are set once by the
 * constructor and cannot change afterwards, so moving an item means a new pairing.
 */
using System;

namespace DZ_RPG_Engine
{
    /// <summary>
    /// One carried item and the slot it takes.
    /// </summary>
    [Serializable]
    public class CarringObject
    {
        private CarringType _usedClosingType;
        private RPGGameObject _carredRPGGameObject;

        public CarringObject(CarringType usedClosingType, RPGGameObject carredRPGGameObject)
        {
            _usedClosingType = usedClosingType;
            _carredRPGGameObject = carredRPGGameObject;
        }

        public CarringType UsedClosingType => _usedClosingType;

        public RPGGameObject CarredRPGGameObject => _carredRPGGameObject;
    }
}
