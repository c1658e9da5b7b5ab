/*
 * On enable, shows the most gold the last battle could give: enemy count times the handler's
 * FragsGoldMultiplier. For example, 5 enemies at 20 shows 100.
 */
using UnityEngine;
using UnityEngine.UI;
using BattleGenerator;
namespace BattleGenerator
{
    public class ResultMaxGoldShower : MonoBehaviour
    {
        void OnEnable()
        {
            if (BattleGenerator.StaticBattleGenerator.LastResult == null) return;
            GetComponent<Text>().text = "" + BattleGenerator.StaticBattleGenerator.LastResult.StartParams.EnemiesCount * BattleGenerator.StaticBattleGenerator.LastResult.StartParams.ResultHandler.FragsGoldMultiplier;
        }
        void Update()
        {
        }
    }
}
