/*
 * Runs a free-for-all deathmatch from the current BattleSPDeathMatch. The first fighter spawns at
 * once, and TrySpawn then adds the rest one by one, once per second, at random spawn points away
 * from living fighters. Each kill updates the shared frag and enemy counters. The player's death
 * ends the battle as a loss. Being the last one alive after every fighter has spawned ends it as a
 * win. Both endings adjust gold by the current bet and save.
 */
using DZ_RPG_Engine;
using System.Collections.Generic;
using UnityEngine;

namespace BattleGenerator
{
    public class DeathMathSpawnSystem : MonoBehaviour
    {
        private Dictionary<Transform, HumanCharacter> _spawnedWariors = new Dictionary<Transform, HumanCharacter>();
        /// <summary>
        /// Index of the next fighter in Wariors to spawn; it advances only when a spawn succeeds.
        /// </summary>
        private int _warriorIndex;
        /// <summary>
        /// Minimum distance from every tracked fighter that a spawn point needs.
        /// </summary>
        private const float _spawnMinimumDistance = 10f;
        /// <summary>
        /// Each spawned fighter takes the next number, so no two fighters share a fraction.
        /// </summary>
        private int _fractionIndex = 1;

        // Use this for initialization
        void Start()
        {
            if (StaticBattleGenerator.CurrentBattleParams is BattleSPDeathMatch)
            {                
                SpawnCharacterInRandomPoint((StaticBattleGenerator.CurrentBattleParams as BattleSPDeathMatch).Wariors[0]);
                StaticBattleGenerator.CurrentFragsCount = 0;
                StaticBattleGenerator.CurrentEnemiesCount = (StaticBattleGenerator.CurrentBattleParams as BattleSPDeathMatch).Wariors.Length - 1;
                // Spawning starts 2 seconds in and retries every second.
                InvokeRepeating("TrySpawn", 2f, 1f);
                AdapterRPGtoTPC.HumanAdapter.OnKillingHum += OnHumKilling;
            }
        }

        private void OnDestroy()
        {
            AdapterRPGtoTPC.HumanAdapter.OnKillingHum -= OnHumKilling;
        }

        private void OnHumKilling(HumanCharacter source, HumanCharacter hum)
        {
            Transform humTransform = AdapterRPGtoTPC.RPGGOTransformsManager.GetTransform(hum);
            if (humTransform == null) return;
            _spawnedWariors.Remove(humTransform);
            Destroy(humTransform.root.gameObject, 5f);
            Debug.Log("OnHumKilling");
            if (hum.ControlledByPlayer)
            {
				GameData.Unload();
				if(StaticBattleGenerator.CurrentBattleParams.ResultHandler.GameProgress == 0)
				{
					// With no story progress, the current bet is subtracted and the gold is
					// clamped at zero before Finish.
					GameData.GetGameData().CurrentGold -= DeathMatchSettings.CurrentBet;
					if(GameData.GetGameData().CurrentGold<0)
						GameData.GetGameData().CurrentGold =0;
				}
                StaticBattleGenerator.Finish(new BattleResult(StaticBattleGenerator.CurrentBattleParams, false, StaticBattleGenerator.CurrentFragsCount));
                GameData.GetGameData().Save();
            }
            else
            {
                StaticBattleGenerator.CurrentEnemiesCount--;
                if (source.ControlledByPlayer)
                {
                    StaticBattleGenerator.CurrentFragsCount++;
                }
                // The match ends when the only tracked fighter left is the survivor and every
                // entry in Wariors has already spawned. This stops a win while fighters are still
                // waiting to appear.
                if (_spawnedWariors.Count == 1 &&
                    StaticBattleGenerator.CurrentBattleParams != null &&
                    _warriorIndex >= (StaticBattleGenerator.CurrentBattleParams as BattleSPDeathMatch).Wariors.Length)
                {
					GameData.Unload();
					if(StaticBattleGenerator.CurrentBattleParams.ResultHandler.GameProgress == 0)
					{
						GameData.GetGameData().CurrentGold -= DeathMatchSettings.CurrentBet;                   
						if (GameData.GetGameData().CurrentGold<0)
						GameData.GetGameData().CurrentGold =0;
					}
                    StaticBattleGenerator.Finish(new BattleResult(StaticBattleGenerator.CurrentBattleParams, true, StaticBattleGenerator.CurrentFragsCount));
                    GameData.GetGameData().Save();
                }
            }
        }

        private void TrySpawn()
        {
            if (StaticBattleGenerator.CurrentBattleParams == null)
            {
                return;
            }
            if ((StaticBattleGenerator.CurrentBattleParams as BattleSPDeathMatch).Wariors.Length <= _warriorIndex)
            {
                return;
            }
            // The chance falls with the number of living fighters and is then cubed. With 1 alive
            // it is 1, with 2 it is (2/3)^3, about 0.30, and with 3 it is about 0.04. With 4 alive
            // it is 0, and with more it turns negative, so spawning stops.
            float spawnChance = 1f - (_spawnedWariors.Count -1f) / 3f;
            spawnChance = spawnChance * spawnChance * spawnChance;
            if (Random.Range(0f, 1f) <= spawnChance)
            {
                SpawnCharacterInRandomPoint((StaticBattleGenerator.CurrentBattleParams as BattleSPDeathMatch).Wariors[_warriorIndex]);
            }
        }

        /// <summary>
        /// Picks random children of this object as spawn points. After 11 rejected picks it gives
        /// up without spawning or advancing _warriorIndex, so TrySpawn tries the same fighter again
        /// on its next tick.
        /// </summary>
        private void SpawnCharacterInRandomPoint(HumanCharacter humChar)
        {
            Transform point;
            int attempt = 0;
            do
            {
                point = transform.GetChild(Random.Range(0, transform.childCount));
                attempt++;
                if (attempt > 11)
                {
                    return;
                }
            }
            while (!IsAcceptableSpawnPoint(point));
            humChar.FractionMask = _fractionIndex;
            _fractionIndex++;
            humChar.Position = point.position;
            humChar.Orientation = point.rotation;
            humChar.CurrentHealth = humChar.MaxHealth;
            humChar.CurrentEndurence = humChar.MaxEndurence;
            TPC_Controller.DZInteractiveObject.InteractiveObject obj = AdapterRPGtoTPC.SpawnerRPGObjects.Spawn(humChar);
            _spawnedWariors.Add(obj.ObjTransform, humChar);
            _warriorIndex++;
        }

        private bool IsAcceptableSpawnPoint(Transform spawnPoint)
        {
            foreach (KeyValuePair<Transform, HumanCharacter> wariorEntry in _spawnedWariors)
            {
                if (Vector3.Distance(wariorEntry.Key.position, spawnPoint.position) < _spawnMinimumDistance)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
