using BattleGenerator;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ArenaSelectionMenu
{
    /// <summary>
    /// Starts a deathmatch of one difficulty: the player against its fighters, for its bet and gold.
    /// </summary>
    public class DeathMatchStartBtn : MonoBehaviour, IPointerUpHandler
    {
        /// <summary>
        /// 1 low, 2 medium, 3 high.
        /// </summary>
        [SerializeField]
        private int _difficulty = 1;
        [SerializeField]
        private int _bet;
        [SerializeField]
        private TournamentAsset.FighterParameters[] _fighters = new TournamentAsset.FighterParameters[0];
        [SerializeField]
        private int _goldPerKill;
        [SerializeField]
        private int _goldForWin;

        public void OnPointerUp(PointerEventData eventData)
        {
            DeathMatchSettings.CurrentBet = _bet;
            BattleResultHandler handler = new BattleResultHandler(_goldPerKill, _goldForWin, _difficulty, 0);
            StaticBattleGenerator.Start(new BattleSPDeathMatch(1, handler,
                TournamentAsset.FighterParameters.CreateCharacters(GameData.GetGameData().MainCharacter, _fighters)));
        }
    }
}
