/*
 * On enable, sets this Image's sprite to the current battle's Icon, which includes after-story
 * battles.
 */
using UnityEngine;
using UnityEngine.UI;
namespace BattleGenerator
{
    /// <summary>
    /// Показать иконку текущего турнира
    /// </summary>
    public class TournamentShowIcon : MonoBehaviour
    {
        void OnEnable()
        {
            GetComponent<Image>().sprite = TournamentAdapterStatic.GetCurrentBattle(0).Icon;
        }
    }
}
