/*
 * On enable, shows the localized text for the current battle's Name, which is used as the
 * localization key.
 */
using UnityEngine;
using UnityEngine.UI;
namespace BattleGenerator
{
    /// <summary>
    /// Показать название текущего турнира
    /// </summary>
    public class TournamentShowName : MonoBehaviour
    {
        void OnEnable()
        {
            GetComponent<Text>().text = XLocalization.Get(TournamentAdapterStatic.GetCurrentBattle(0).Name);
        }
    }
}
