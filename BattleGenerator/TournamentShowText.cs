using UnityEngine;
using UnityEngine.UI;
namespace BattleGenerator
{
    /// <summary>
    /// Показать сообщение о текущем турнире
    /// </summary>
    public class TournamentShowText : MonoBehaviour
    {
        void OnEnable()
        {
            // Hystory holds a localization key for the battle's story text.
            GetComponent<Text>().text = XLocalization.Get( TournamentAdapterStatic.GetCurrentBattle(0).Hystory);
        }
    }
}
