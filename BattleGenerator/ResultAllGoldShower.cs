/*
 * On enable, writes the total gold that the last battle's result handler computes for LastResult
 * into this object's Text. It does nothing when there is no result yet.
 */
using UnityEngine;
using UnityEngine.UI;
using BattleGenerator;
namespace BattleGenerator
{
    public class ResultAllGoldShower : MonoBehaviour
    {
        void OnEnable()
        {
            if (BattleGenerator.StaticBattleGenerator.LastResult == null) return;
            GetComponent<Text>().text = "" + BattleGenerator.StaticBattleGenerator.LastResult.StartParams.ResultHandler.AllGoldForResult(BattleGenerator.StaticBattleGenerator.LastResult);
        }
        void Update()
        {
        }
    }
}
