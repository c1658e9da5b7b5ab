using System;
using UnityEngine.SceneManagement;

namespace BattleGenerator
{
    /// <summary>
    /// The running battle: starts it in its scene, counts its kills and enemies, and hands out its result.
    /// </summary>
    public static class StaticBattleGenerator
    {
        public static event Action<BattleResult> OnFinish;

        /// <summary>
        /// The battle being fought; null once it is finished, or left for the tutorial.
        /// </summary>
        public static BattleStartParams CurrentBattleParams { get; internal set; }

        public static BattleResult LastResult { get; private set; }

        public static int CurrentFragsCount { get; set; }

        public static int CurrentEnemiesCount { get; set; }

        public static void Start(BattleStartParams startParams)
        {
            CurrentBattleParams = startParams;
            SceneManager.LoadScene(startParams.SceneID);
        }

        public static void Finish(BattleResult result)
        {
            LastResult = result;
            if (result.StartParams.ResultHandler != null)
            {
                result.StartParams.ResultHandler.Execute(result);
            }
            if (OnFinish != null)
            {
                OnFinish(result);
            }
            CurrentBattleParams = null;
        }
    }
}
