using UnityEngine;
using UnityEngine.EventSystems;

namespace BattleGenerator
{
    /// <summary>
    /// The tournament window's fight button: starts the current story or after-story battle.
    /// </summary>
    public class TournamentBtnFight : MonoBehaviour, IPointerUpHandler
    {
        public void OnPointerUp(PointerEventData eventData)
        {
            TournamentAdapterStatic.GetCurrentBattle(0).Start(false);
        }
    }
}
