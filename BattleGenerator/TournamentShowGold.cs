using UnityEngine;
using UnityEngine.UI;
namespace BattleGenerator
{
    /// <summary>
    /// Показать сообщение с количеством наград
    /// </summary>
    public class TournamentShowGold : MonoBehaviour
    {
        void OnEnable()
        {
            // In after-story mode this includes the gold increase from the endless battles already
            // played.
            GetComponent<Text>().text = TournamentAdapterStatic.GetCurrentBattle(0).GoldReward.ToString();
        }
    }
}
