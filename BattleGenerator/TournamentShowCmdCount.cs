/*
 * Writes a team size for the current battle: the player's side when _cmd is 1, and the opposing
 * side otherwise. A battle with more than one EnemiesDM entry counts as free-for-all, so the
 * player's side is 1 and the other side is the EnemiesDM count. Otherwise the player's side is the
 * allies plus the player, and the other side is the length of AnemiesCmd.
 */
using UnityEngine;
using UnityEngine.UI;
namespace BattleGenerator
{
    public class TournamentShowCmdCount : MonoBehaviour
    {
        void OnEnable()
        {
            if (_cmd == 1)
            {
                if (TournamentAdapterStatic.GetCurrentBattle(0).EnemiesDM.Length > 1)
                {
                    GetComponent<Text>().text = "1";
                }
                else
                {
                    GetComponent<Text>().text = "" + (TournamentAdapterStatic.GetCurrentBattle(0).Allies.Length + 1);
                }
                return;
            }
            if(TournamentAdapterStatic.GetCurrentBattle(0).EnemiesDM.Length > 1)
            {
                GetComponent<Text>().text = "" + TournamentAdapterStatic.GetCurrentBattle(0).EnemiesDM.Length;
            }
            else
            {
                GetComponent<Text>().text = "" + TournamentAdapterStatic.GetCurrentBattle(0).AnemiesCmd.Length;
            }
            
        }

        [SerializeField]
        private int _cmd = 2;
    }
}
