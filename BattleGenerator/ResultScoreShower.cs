/*
 * On enable, shows kills against total enemies from the last battle, for example "3/5", and leaves
 * the text unchanged when there is no result.
 */
using UnityEngine;
using UnityEngine.UI;
using BattleGenerator;
namespace BattleGenerator
{
    public class ResultScoreShower : MonoBehaviour
    {
        void OnEnable()
        {
            if (BattleGenerator.StaticBattleGenerator.LastResult == null) return;
            GetComponent<Text>().text = "" + BattleGenerator.StaticBattleGenerator.LastResult.KillingCount + "/" + BattleGenerator.StaticBattleGenerator.LastResult.StartParams.EnemiesCount;
        }
        void Update()
        {
        }
    }
}
