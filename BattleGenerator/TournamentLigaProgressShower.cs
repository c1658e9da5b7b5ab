/*
 * Each time it is enabled, fills its Image by the league progress fraction and writes the battle
 * index within the league and the league's battle count into the two texts.
 */
using UnityEngine;
using BattleGenerator;
using UnityEngine.UI;
namespace BattleGenerator
{
    /// <summary>
    /// Интерфейс для показа прогресса турнирной лиги
    /// </summary>
    public class TournamentLigaProgressShower : MonoBehaviour
    {
        void OnEnable()
        {
            GetComponent<Image>().fillAmount = TournamentAdapterStatic.GetCurrentLigaProgress();
            _text.text = "" + TournamentAdapterStatic.GetCurrentLigaBattleIndex();
            _text1.text = "" + TournamentAdapterStatic.GetCurrentLigaBattlesCount();
        }

        [SerializeField]
        private Text _text;
        [SerializeField]
        private Text _text1;
    }
}
