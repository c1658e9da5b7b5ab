using UnityEngine;
namespace BattleGenerator
{
    /// <summary>
    /// Рандомизатор номера боя после сюжета для текущего открытия экрана
    /// </summary>
    public class TournamentAfterStoryIndexRandomizer : MonoBehaviour
    {
        /// <summary>
        /// Runs in Awake so the index is set before the OnEnable of the widgets that read
        /// GetCurrentBattle.
        /// </summary>
        void Awake()
        {
            TournamentAdapterStatic.RandomizeIndexAfterStory();
        }
    }
}
