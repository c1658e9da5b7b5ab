/*
 * Chooses the exit buttons each time the result screen is enabled. The tournament set is shown
 * when the last result handler's GameProgress is above zero, and the single-battle set otherwise.
 * Exactly one of the two groups is active afterwards.
 */
using UnityEngine;
namespace BattleGenerator
{
    public class ExitBtnsContainer : MonoBehaviour
    {
        
        private void OnEnable()
        {
            if (BattleGenerator.StaticBattleGenerator.LastResult.StartParams.ResultHandler.GameProgress > 0)
            {
                _btnsForSingle.SetActive(false);
                _btnsForTournament.SetActive(true);
            }
            else
            {
                _btnsForSingle.SetActive(true);
                _btnsForTournament.SetActive(false);
            }
        }

        [SerializeField]
        private GameObject _btnsForTournament;
        [SerializeField]
        private GameObject _btnsForSingle;
    }
}
