namespace BattleGenerator
{
    /// <summary>
    /// The bet of the deathmatch being fought, taken from the gold when it ends or is left.
    /// </summary>
    public static class DeathMatchSettings
    {
        public static int CurrentBet;
    }
}
