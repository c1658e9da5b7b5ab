/*
 * On enable, shows the last result handler's FragsGoldMultiplier, the same value
 * ResultMaxGoldShower multiplies by the enemy count.
 */
using UnityEngine;
using UnityEngine.UI;
using BattleGenerator;
namespace BattleGenerator
{
    public class ResultPriceGoldShower : MonoBehaviour
    {
        void OnEnable()
        {
            if (BattleGenerator.StaticBattleGenerator.LastResult == null) return;
            GetComponent<Text>().text = "" + BattleGenerator.StaticBattleGenerator.LastResult.StartParams.ResultHandler.FragsGoldMultiplier;
        }
        void Update()
        {
        }
    }
}
