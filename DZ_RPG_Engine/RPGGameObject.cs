using System;

namespace DZ_RPG_Engine
{
    /// <summary>
    /// Anything of the game's world: its look, and who carries it (restored by GameData after a load).
    /// </summary>
    [Serializable]
    public class RPGGameObject
    {
        public int Appearance;
        [NonSerialized]
        public HumanCharacter CarredBy;
    }
}
