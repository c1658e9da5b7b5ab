/*
 * When enabled after a team battle, compares the player's melee weapon power with the best armor
 * worn on the other teams. If that armor is at least as strong, the failure is counted for the
 * battle at index 4. The counts live in static fields, so they persist across instances and scene
 * loads. A second such failure on that battle opens _needWeaponWindow and resets the count. Start
 * parameters that are not a BattleSPCommandMatch make the cast null, and nothing happens.
 */
using UnityEngine;
using BattleGenerator;
using DZ_RPG_Engine;
using TPC_Controller;
using UnityEngine.UI;
namespace BattleGenerator
{
    public class OnFailNeedWeapon : MonoBehaviour
    {
        /// <summary>
        /// Qualifying failures on _currentBattle; it is set back to 0 once the window opens.
        /// </summary>
        private static int _failsCount = 0;
        private static int _currentBattle = 0;
        void OnEnable()
        {

            CheckComandMatch(StaticBattleGenerator.LastResult.StartParams as BattleSPCommandMatch);
        }

        private void CheckComandMatch(BattleSPCommandMatch commandMatch)
        {
            if (commandMatch == null) return;
            // Starts at 1, so a player without a sword or club is still compared: any enemy armor
            // power of 1 or more then triggers Show.
            float mostDamage = 1;
            float mostProtection = 0;
            int playerTeam = 0;
            // playerTeam is the team of the player-controlled fighter and stays 0 if none is
            // found.
            for (int team = 0; team < commandMatch.Wariors.Length; team++)
            {
                foreach (var item in commandMatch.Wariors[team])
                {
                    if (item.ControlledByPlayer)
                    {
                        playerTeam = team;
                        foreach (var carried in item.ClosedOnHuman.AllCarringObjects)
                        {
                            Weapon wp = carried.CarredRPGGameObject as Weapon;
                            if (wp != null)
                            {
                                if (wp.Weapon_Type == WeaponType.Sword || wp.Weapon_Type == WeaponType.Club)
                                {
                                    // Each sword or club overwrites mostDamage, so the last one
                                    // carried counts, not the strongest.
                                    mostDamage = MathFunctions.WeaponAttackPower(wp.Length, wp.Mass) * MathFunctions.AttackPowerMultiplier(item.MaxSterngth);
                                }
                            }
                        }
                    }
                }
            }
            for (int team = 0; team < commandMatch.Wariors.Length; team ++)
            {
                foreach (var item in commandMatch.Wariors[team])
                {
                    // Only fighters outside the player's team count, and mostProtection keeps the
                    // highest ArmorPower among them.
                    if (playerTeam == team) continue;
                    foreach (var carried in item.ClosedOnHuman.AllCarringObjects)
                    {
                        ClothArmor ca = carried.CarredRPGGameObject as ClothArmor;
                        if (ca != null)
                        {
                            mostProtection = Mathf.Max(mostProtection, ca.ArmorPower);
                        }
                    }
                }
            }
            if(mostProtection >= mostDamage)
            {
                Show();
            }
        }

        private void Show()
        {
            // Only battle index 4 is tracked.
            if (TournamentAdapterStatic.GetCurrentBattleIndex() != 4) return;
            MediatorUnityAnalytics.SendEvent("Start_5th_battle_with_Gladius", AnalyticEventOnBtnUp.dictionryForAnalityc);
            // A new battle index restarts the count at 1, and a repeat on the same index adds one.
            // For example, a first failure on index 4 sets 1 (because _currentBattle starts at 0),
            // and the second makes 2, which opens the window.
            if (_currentBattle == TournamentAdapterStatic.GetCurrentBattleIndex())
            {
                _failsCount++;
            }
            else
            {
                _failsCount = 1;
                _currentBattle = TournamentAdapterStatic.GetCurrentBattleIndex();
            }
            if(_failsCount > 1)
            {
                MediatorUnityAnalytics.SendEvent("Show_help_window_with_Mace", AnalyticEventOnBtnUp.dictionryForAnalityc);
                _needWeaponWindow.SetActive(true);
                _failsCount = 0;
            }
        }

        private void Update()
        {
        }

        [SerializeField]
        private GameObject _needWeaponWindow;
    }
}
