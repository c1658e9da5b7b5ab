/*
 * Spawns a team battle and decides its end. Start reads the current BattleSPCommandMatch, gives
 * each side a 1-based fraction number in array order and places its members on that side's seat
 * points. It then counts enemies into the shared StaticBattleGenerator counters and subscribes to
 * kill events. OnHumKilling removes and destroys the dead. It updates frags and enemies and calls
 * Finish with a loss when the player dies, or with a win when no enemies remain.
 */
using DZ_RPG_Engine;
using System.Collections.Generic;
using UnityEngine;

namespace BattleGenerator
{
    public class CommandMathSpawnSystem : MonoBehaviour
    {
        private Dictionary<Transform, HumanCharacter> _spawnedWariors = new Dictionary<Transform, HumanCharacter>();
        private bool _matchCompleted;
        private int _fractionIndex = 1;
        /// <summary>
        /// Fraction number of the side that contains the player; OnHumKilling compares against it
        /// to decide whether a death lowers the enemy count.
        /// </summary>
        private int _playerFraction = 1;

        // Use this for initialization
        void Start()
        {
            if (StaticBattleGenerator.CurrentBattleParams is BattleSPCommandMatch)
            {
                StaticBattleGenerator.CurrentFragsCount = 0;
                StaticBattleGenerator.CurrentEnemiesCount = 0;
                BattleSPCommandMatch battle = StaticBattleGenerator.CurrentBattleParams as BattleSPCommandMatch;
                foreach (HumanCharacter[] group in battle.Wariors)
                {
                    int groupSeatIndex = 0;
                    int groupEnemiesCounter = 0;
                    foreach (HumanCharacter character in group)
                    {
                        // The counter tallies the side's members until a player-controlled one
                        // appears. It then stays at -1, so the player's side adds nothing to
                        // CurrentEnemiesCount.
                        if (groupEnemiesCounter >= 0)
                        {
                            groupEnemiesCounter++;
                        }
                        if (character.ControlledByPlayer)
                        {
                            groupEnemiesCounter = -1;
                            _playerFraction = _fractionIndex;
                        }
                        // Child n-1 of this object holds the seats for side n. Extra sides reuse
                        // the last child: with 3 sides and 2 children, side 3 uses child 1.
                        int fractionSeatsIndex = _fractionIndex-1;
                        if (fractionSeatsIndex >= transform.childCount)
                        {
                            fractionSeatsIndex = transform.childCount-1;
                        }
                        // A side larger than its seat list stacks its extra members on the last
                        // seat. With 3 seats, the 4th member also goes to seat 2.
                        if (groupSeatIndex >= transform.GetChild(fractionSeatsIndex).childCount)
                        {
                            groupSeatIndex = transform.GetChild(fractionSeatsIndex).childCount - 1;
                        }
                        SpawnCharacterInRandomPoint(character, transform.GetChild(fractionSeatsIndex).GetChild(groupSeatIndex),_fractionIndex);
                        groupSeatIndex++;
                    }
                    if (groupEnemiesCounter > 0)
                    {
                        StaticBattleGenerator.CurrentEnemiesCount += groupEnemiesCounter;
                    }
                    _fractionIndex++;
                }
                // Subscribed only after every spawn, and only for a team battle; OnDestroy
                // unsubscribes.
                AdapterRPGtoTPC.HumanAdapter.OnKillingHum += OnHumKilling;
            }
        }

        private void OnDestroy()
        {
            AdapterRPGtoTPC.HumanAdapter.OnKillingHum -= OnHumKilling;
        }

        private void OnHumKilling(HumanCharacter source, HumanCharacter hum)
        {
            // Deaths of characters this system did not track resolve to no transform and are
            // ignored.
            Transform humTransform = AdapterRPGtoTPC.RPGGOTransformsManager.GetTransform(hum);
            if (humTransform == null) return;
            _spawnedWariors.Remove(humTransform);
            // The body is left in place for 5 seconds before its root object is destroyed.
            Destroy(humTransform.root.gameObject, 5f);
            // _matchCompleted makes sure Finish is called at most once, whichever of the two end
            // conditions comes first.
            if (hum.ControlledByPlayer && !_matchCompleted)
            {
                _matchCompleted = true;
                StaticBattleGenerator.Finish(new BattleResult(StaticBattleGenerator.CurrentBattleParams, false, StaticBattleGenerator.CurrentFragsCount));
            }
            else
            {
                if (source.ControlledByPlayer)
                {
                    StaticBattleGenerator.CurrentFragsCount++;
                }
                Debug.Log("OnHumKilling " +Time.time);
                // Deaths on the player's own side never lower the enemy count, so killing allies
                // cannot end the match as a win.
                if (hum.FractionMask != _playerFraction)
                {
                    StaticBattleGenerator.CurrentEnemiesCount--;                   
                }
                               
                if (StaticBattleGenerator.CurrentEnemiesCount<=0 && _matchCompleted == false)
                {
                    _matchCompleted = true;
                    StaticBattleGenerator.Finish(new BattleResult(StaticBattleGenerator.CurrentBattleParams, true, StaticBattleGenerator.CurrentFragsCount));

                }
            }
        }

        private void SpawnCharacterInRandomPoint(HumanCharacter humChar, Transform spawnPoint, int fraction)
        {
            // The fraction number passed in is the side's 1-based index, so all members of one
            // side share it.
            humChar.FractionMask = fraction;
            humChar.Position = spawnPoint.position;
            humChar.Orientation = spawnPoint.rotation;
            humChar.CurrentHealth = humChar.MaxHealth;
            humChar.CurrentEndurence = humChar.MaxEndurence;
            TPC_Controller.DZInteractiveObject.InteractiveObject obj = AdapterRPGtoTPC.SpawnerRPGObjects.Spawn(humChar);
            _spawnedWariors.Add(obj.ObjTransform, humChar);
        }
    }
}
