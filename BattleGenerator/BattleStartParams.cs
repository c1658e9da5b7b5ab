/*
 * Describes a battle before it starts, records how it ended, and turns that outcome into gold,
 * progress, saves and analytics events. A BattleStartParams subclass holds the scene, the fighters
 * and the count of enemies the player faces, plus the BattleResultHandler to use. A BattleResult
 * pairs those start params with whether the player survived and how many kills were made. Passing
 * that result to the handler's Execute credits gold and progress and sends win or lose events.
 * Reverse can then undo the last credited win.
 */
using DZ_RPG_Engine;
using UnityEngine;

namespace BattleGenerator
{
    /// <summary>
    /// Immutable snapshot of an ended battle; StartParams gives Execute and AllGoldForResult access
    /// to EnemiesCount and the handler's context.
    /// </summary>
    public class BattleResult
    {
        private BattleStartParams _startParams;
        private int _killingCount;
        private bool _isPlayerAlive = true;

        public BattleResult(BattleStartParams startParams, bool isPlayerAlive, int killingCount)
        {
            _startParams = startParams;
            _isPlayerAlive = isPlayerAlive;
            _killingCount = killingCount;
        }

        public BattleStartParams StartParams
        {
            get { return _startParams; }
        }

        public bool IsPlayerAlive
        {
            get { return _isPlayerAlive; }
        }

        public int KillingCount
        {
            get { return _killingCount; }
        }
    }

    /// <summary>
    /// Base for battle descriptions. Subclasses fill _enemiesCount in their constructors, since the
    /// base never sets it and EnemiesCount reads 0 otherwise.
    /// </summary>
    public abstract class BattleStartParams
    {
        protected int _enemiesCount;
        private BattleResultHandler _resultHandler;
        private int _sceneID = 1;

        public BattleStartParams(int sceneID, BattleResultHandler resultHandler)
        {
            _resultHandler = resultHandler;
            _sceneID = sceneID;
        }

        public int SceneID 
        {
            get { return _sceneID; }
        }

        public int EnemiesCount
        {
            get { return _enemiesCount; }
        }

        public BattleResultHandler ResultHandler
        {
            get { return _resultHandler; }
        }
    }

    /// <summary>
    /// Holds the reward settings for one battle and applies the result. It keeps a snapshot of gold
    /// and progress so a win can be rolled back with Reverse.
    /// </summary>
    public class BattleResultHandler
    {
        protected int _fragsGoldMultiplier;
        protected int _goldForWin;
        private float _rewardMultiplier = 1;
        private int _gameProgress;
        private bool _rewardForAllEnemies;
        /// <summary>
        /// Both at -1 mean "no snapshot"; Reverse checks only _prevGold, so _prevProgress is
        /// meaningful only while _prevGold is 0 or more.
        /// </summary>
        private int _prevGold = -1;
        private int _prevProgress = -1;
        private int _difficulty = 1;
        /// <summary>
        /// Cleared at the end of the first Execute, so analytics win and lose events go out once
        /// even if Execute runs again. Gold is still added on every call.
        /// </summary>
        private bool _notExecuted = true;
        private bool _battleRestarted;

        public BattleResultHandler(int fragsGoldMultiplier, int goldForWin, int difficulty, int gameProgress, bool restarted = false)
        {
			_battleRestarted = restarted;
            _fragsGoldMultiplier = fragsGoldMultiplier;
            _goldForWin = goldForWin;          
            _gameProgress = gameProgress;
            _difficulty = difficulty;
            // A start event is sent as soon as the handler is built: a positive gameProgress marks
            // a story battle, and zero or less marks a deathmatch. For a deathmatch the event is
            // chosen by difficulty, and a difficulty outside 1 to 3 sends nothing.
            if (_gameProgress > 0)
            {
                MediatorUnityAnalytics.SendEvent("Story_Start_" + (GameData.GetGameData().CurrentProgress + 1),AnalyticEventOnBtnUp.dictionryForAnalityc);
            }
            else
            {
                switch (_difficulty)
                {
                    case 1:
                        MediatorUnityAnalytics.SendEvent("DM_Start_low", AnalyticEventOnBtnUp.dictionryForAnalityc);
                        break;
                    case 2:
                        MediatorUnityAnalytics.SendEvent("DM_Start_medium", AnalyticEventOnBtnUp.dictionryForAnalityc);
                        break;
                    case 3:
                        MediatorUnityAnalytics.SendEvent("DM_Start_high", AnalyticEventOnBtnUp.dictionryForAnalityc);
                        break;
                    default:
                        break;
                }
            }
        }

        public int FragsGoldMultiplier
        {
            get { return _fragsGoldMultiplier; }
            set { _fragsGoldMultiplier = value; }
        }

        public int GoldForWin
        {
            get { return _goldForWin; }
        }

        public float RewardMultiplier
        {
            get { return _rewardMultiplier; }
            set { _rewardMultiplier = value; }
        }

        public int GameProgress
        {
            get { return _gameProgress; }
        }

        public bool RewardForAllEnemies
        {
            get { return _rewardForAllEnemies; }
            set { _rewardForAllEnemies = value; }
        }

        public int Difficulty
        {
            get { return _difficulty; }
        }

        public virtual void Execute(BattleResult result)
        {
            if (result.IsPlayerAlive == true)
            {
                // Gold and progress are captured before any change, so Reverse restores exactly
                // the pre-win values.
                _prevGold = GameData.GetGameData().CurrentGold;
                _prevProgress = GameData.GetGameData().CurrentProgress;
                GameData.GetGameData().CurrentGold += AllGoldForResult(result);              
                if (_gameProgress > 0)
                {
					// A restarted battle still pays gold but does not advance story progress a
					// second time.
					if (_battleRestarted == false)
						TournamentAdapterStatic.IncreaseGameProgress(_gameProgress);
                    
                    if(_notExecuted)
                        MediatorUnityAnalytics.SendEvent("Story_Win_" + (GameData.GetGameData().CurrentProgress + 1), AnalyticEventOnBtnUp.dictionryForAnalityc);
                }

                if (_gameProgress == 0 && _notExecuted)
                {
                    switch (_difficulty)
                    {
                        case 1:
                            MediatorUnityAnalytics.SendEvent("DM_Win_low", AnalyticEventOnBtnUp.dictionryForAnalityc);
                            break;
                        case 2:
                            MediatorUnityAnalytics.SendEvent("DM_Win_medium", AnalyticEventOnBtnUp.dictionryForAnalityc);
                            break;
                        case 3:
                            MediatorUnityAnalytics.SendEvent("DM_Win_high", AnalyticEventOnBtnUp.dictionryForAnalityc);
                            break;
                        default:
                            break;
                    }
                }
                // Only a win saves here; the losing branch touches no persistent data.
                GameData.GetGameData().Save();
            }
            else
            {
                if (_gameProgress > 0 && _notExecuted)
                {
                    MediatorUnityAnalytics.SendEvent("Story_Lose_" + (GameData.GetGameData().CurrentProgress + 1), AnalyticEventOnBtnUp.dictionryForAnalityc);
                }

                if (_gameProgress == 0 && _notExecuted)
                {
                    switch (_difficulty)
                    {
                        case 1:
                            MediatorUnityAnalytics.SendEvent("DM_Lose_low", AnalyticEventOnBtnUp.dictionryForAnalityc);
                            break;
                        case 2:
                            MediatorUnityAnalytics.SendEvent("DM_Lose_medium", AnalyticEventOnBtnUp.dictionryForAnalityc);
                            break;
                        case 3:
                            MediatorUnityAnalytics.SendEvent("DM_Lose_high", AnalyticEventOnBtnUp.dictionryForAnalityc);
                            break;
                        default:
                            break;
                    }
                }                
            }
            _notExecuted = false;
        }

        /// <summary>
        /// Gold is kill gold plus win gold, each scaled by _rewardMultiplier and truncated on its
        /// own. Kill gold uses every enemy when _rewardForAllEnemies is set, otherwise only
        /// KillingCount. For example, 3 kills at multiplier 10 with reward multiplier 1.5 give
        /// (int)45, and win gold 100 gives (int)150, for 195 in total.
        /// </summary>
        public virtual int AllGoldForResult(BattleResult result)
        {
            int gold = 0;
            if (_rewardForAllEnemies)
            {
                gold += (int)(result.StartParams.EnemiesCount * _fragsGoldMultiplier * _rewardMultiplier);
            }
            else
            {
                gold += (int)(result.KillingCount * _fragsGoldMultiplier * _rewardMultiplier);
            }
            gold += (int)(_goldForWin * _rewardMultiplier);
            return gold;
        }

        /// <summary>
        /// Undoes at most one credited win: the snapshot is consumed by resetting _prevGold, so a
        /// second call does nothing until Execute wins again.
        /// </summary>
        public virtual void Reverse()
        {
            if (_prevGold >= 0)
            {
                GameData.GetGameData().CurrentGold = _prevGold;
                GameData.GetGameData().CurrentProgress = _prevProgress;
                GameData.GetGameData().Save();
                _prevGold = -1;
            }
        }
    }

    /// <summary>
    /// Team battle: each inner array is one side. The enemy count is the total size of every side
    /// with no player-controlled member. For sides [player, ally] and [a, b, c] that gives 3.
    /// </summary>
    public class BattleSPCommandMatch : BattleStartParams
    {
        private HumanCharacter[][] _wariors;

        public BattleSPCommandMatch(int sceneID, BattleResultHandler resultHandler, HumanCharacter[][] wariors)
            : base(sceneID, resultHandler)
        {
            _wariors = wariors;
            foreach (HumanCharacter[] group in _wariors)
            {
                bool isPlayerSeat = false;
                foreach (HumanCharacter hc in group)
                {
                    if (hc.ControlledByPlayer)
                    {
                        isPlayerSeat = true;
                        break;
                    }
                }
                if (!isPlayerSeat)
                {
                    _enemiesCount += group.Length;
                }
            }
        }

        public HumanCharacter[][] Wariors
        {
            get { return _wariors; }
        }
    }

    /// <summary>
    /// Free-for-all: every fighter except one is counted as an enemy.
    /// </summary>
    public class BattleSPDeathMatch : BattleStartParams
    {
        private HumanCharacter[] _wariors;

        public BattleSPDeathMatch(int sceneID, BattleResultHandler resultHandler, HumanCharacter[] wariors)
            : base(sceneID, resultHandler)
        {            
            _wariors = wariors;
            _enemiesCount = _wariors.Length - 1;
        }

        public HumanCharacter[] Wariors
        {
            get { return _wariors; }
        }
    }

    public class BattleTutorial : BattleStartParams
    {
        /// <summary>
        /// Fixed scene 2 with no result handler, so ResultHandler is null for tutorial battles.
        /// </summary>
        public BattleTutorial() : base(2, null) { }
    }

}
