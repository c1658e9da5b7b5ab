namespace DZ_RPG_Engine
{
    /// <summary>
    /// The combat formulas: a hit's power is WeaponAttackPower × AttackPowerMultiplier.
    /// </summary>
    public static class MathFunctions
    {
        public static float WeaponAttackPower(float length, float mass)
        {
            return mass * length;
        }

        public static float AttackPowerMultiplier(float strength)
        {
            return strength / 10f;
        }
    }
}
