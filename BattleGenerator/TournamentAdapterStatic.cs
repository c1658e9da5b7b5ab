/*
 * Maps the saved CurrentProgress onto the TournamentAsset battle list, and once progress passes
 * its end, onto an endless after-story series kept in PlayerPrefs. Story battles are grouped into
 * leagues by ArenaNum. After the story, a league is a run of afterStoryCurrentBattlesCount battles
 * that starts at 20 and grows by 5 each time one is finished, with two saved colour slots rotated
 * on each rollover. UI components read the current battle, league number, index and progress from
 * here. RandomizeIndexAfterStory picks which after-story template GetCurrentBattle returns; until
 * it runs, index 0 is used.
 */
using UnityEngine;
using BattleGenerator;
using DZ_RPG_Engine;

namespace BattleGenerator
{
    /// <summary>
    /// Адаптер для интеграции с турнирной системой проекта
    /// </summary>
    public class TournamentAdapterStatic
    {
        #region Static functions

        /// <summary>
        /// Получение индекса текущего боя
        /// </summary>
        /// <returns></returns>
        public static int GetCurrentBattleIndex()
        {   
            // Clamped to the last story battle, so after the story this returns the final index
            // instead of one past the end.
            int pr = GameData.GetGameData().CurrentProgress;
            if(pr >= TournamentAsset.Instance.AllBattles.Length)
            {
                pr = TournamentAsset.Instance.AllBattles.Length - 1;
            }
            return pr;
        }

        /// <summary>
        /// Случайный выбор боя после прохождения сюжета
        /// </summary>
        public static void RandomizeIndexAfterStory()
        {
            // The upper bound is exclusive, so every element of BattlesAfterStory can be chosen.
            _indexAfterStory = UnityEngine.Random.Range(0, TournamentAsset.Instance.BattlesAfterStory.Length);
        }

        /// <summary>
        /// Получить информацию о текущем бое
        /// </summary>
        /// <returns></returns>
        public static TournamentAsset.BattleParameters GetCurrentBattle(int offset = 0)
        {
            if(GameData.GetGameData().CurrentProgress >= TournamentAsset.Instance.AllBattles.Length)
            {
                // After the story, curBat is the saved battle index plus one, and the loop adds
                // the sizes of earlier leagues. For example, a count of 30 steps to 25 and then
                // 20, adding 25+20=45; a count of 20 adds nothing.
                int curBat = PlayerPrefs.GetInt("afterStoryCurrentBattle", -1) + 1;
                int maxBat = PlayerPrefs.GetInt("afterStoryCurrentBattlesCount", _afterStoryBaseBatlsCount);
                while(maxBat > _afterStoryBaseBatlsCount)
                {
                    maxBat -= 5;
                    curBat += maxBat;
                }
                // The reward rises by AfterStoryRewardDelta per after-story battle, on top of the
                // last story battle's GoldReward.
                int deltaGold = curBat * TournamentAsset.Instance.AfterStoryRewardDelta;
                // The template is chosen by _indexAfterStory, and its GoldReward is set before it
                // is returned.
                TournamentAsset.BattleParameters bp = TournamentAsset.Instance.BattlesAfterStory[_indexAfterStory];
                bp.GoldReward = TournamentAsset.Instance.AllBattles[TournamentAsset.Instance.AllBattles.Length - 1].GoldReward + deltaGold;
                return bp;
            }
            else
            {
                int ind = GetCurrentBattleIndex() + offset;
                // The offset result is clamped into the story list, so offset -1 at index 0 still
                // returns the first battle.
                ind = Mathf.Clamp(ind, 0, TournamentAsset.Instance.AllBattles.Length - 1);
                return TournamentAsset.Instance.AllBattles[ind];
            }
        }

        public static void IncreaseGameProgress(int progress)
        {
            // Zero progress changes nothing, including the after-story counters.
            if (progress == 0) return;
            // The counter already advances while progress sits on the last story battle, so
            // finishing that battle is saved as after-story battle 0.
            if (GameData.GetGameData().CurrentProgress >= TournamentAsset.Instance.AllBattles.Length - 1)
            {
                int curBat = PlayerPrefs.GetInt("afterStoryCurrentBattle", -1) + 1;
                PlayerPrefs.SetInt("afterStoryCurrentBattle", curBat);
                // When the league's count is reached, the previous colour moves to slot 0 and a
                // new one is drawn from 0..3, raised by one when it equals the previous colour.
                // The battle index then resets and the league size grows by 5.
                if(curBat >= GetCurrentLigaBattlesCount())
                {
                    int prevColor = PlayerPrefs.GetInt("afterStoryColor1");
                    PlayerPrefs.SetInt("afterStoryColor0", prevColor);
                    int curColor = UnityEngine.Random.Range(0, 4);
                    if(curColor == prevColor)
                        curColor++;
                    PlayerPrefs.SetInt("afterStoryColor1", curColor);
                    PlayerPrefs.SetInt("afterStoryCurrentBattle", 0);
                    PlayerPrefs.SetInt("afterStoryCurrentBattlesCount", PlayerPrefs.GetInt("afterStoryCurrentBattlesCount", _afterStoryBaseBatlsCount) + 5);
                }
                PlayerPrefs.Save();
            }
            // Progress only grows while it is below the list length; after that, the series runs
            // on PlayerPrefs alone.
            if (GameData.GetGameData().CurrentProgress < TournamentAsset.Instance.AllBattles.Length)
            {
                GameData.GetGameData().CurrentProgress += progress;
                
                GameData.GetGameData().Save();
            }
        }

        public static int GetCurrentLigaNum()
        {
            if (GameData.GetGameData().CurrentProgress >= TournamentAsset.Instance.AllBattles.Length)
            {
                // After-story leagues are numbered from their size: 20 gives 3 and 25 gives 4, so
                // each rollover raises the number by one.
                return PlayerPrefs.GetInt("afterStoryCurrentBattlesCount", _afterStoryBaseBatlsCount) / 5 - 1;
            }
            else
            {
                // ArenaNum is 1-based, and story leagues are numbered from 0.
                return TournamentAdapterStatic.GetCurrentBattle(0).ArenaNum - 1;
            }
        }

        public static float GetCurrentLigaProgress()
        {
            if (GameData.GetGameData().CurrentProgress >= TournamentAsset.Instance.AllBattles.Length)
            {
                // After the story, progress is the saved battle index over the league size; for
                // example, 5 of 25 gives 0.2.
                return (float)GetCurrentLigaBattleIndex() / GetCurrentLigaBattlesCount();
            }
            // first ends as the first index of the current arena and end as the last index. The
            // arena's battles are assumed to be contiguous in AllBattles.
            int first = -1;
            int end = 0;
            for (int i = 0; i < TournamentAsset.Instance.AllBattles.Length; i++)
            {
                if (TournamentAsset.Instance.AllBattles[TournamentAdapterStatic.GetCurrentBattleIndex()].ArenaNum == TournamentAsset.Instance.AllBattles[i].ArenaNum)
                {
                    if (first == -1)
                    {
                        first = i;
                    }
                    end = i;
                }
            }
            // end becomes one past the last index, so the result is (current - first) / arena
            // size. For example, an arena at 4..7 with current 6 gives 2/4 = 0.5.
            end++;
            return (float)(TournamentAdapterStatic.GetCurrentBattleIndex() - first) / (end - first);
        }

        public static int GetCurrentLigaBattlesCount()
        {
            if (GameData.GetGameData().CurrentProgress >= TournamentAsset.Instance.AllBattles.Length)
            {
                // This is the same count that IncreaseGameProgress compares with to roll the
                // league over.
                return PlayerPrefs.GetInt("afterStoryCurrentBattlesCount", _afterStoryBaseBatlsCount);
            }
            // Counts the battles that share the current battle's ArenaNum anywhere in the list.
            int count = 0;
            for (int i = 0; i < TournamentAsset.Instance.AllBattles.Length; i++)
            {
                if (TournamentAsset.Instance.AllBattles[TournamentAdapterStatic.GetCurrentBattleIndex()].ArenaNum == TournamentAsset.Instance.AllBattles[i].ArenaNum)
                {
                    count++;
                }
            }
            return count;
        }

        public static int GetCurrentLigaBattleIndex()
        {
            if (GameData.GetGameData().CurrentProgress >= TournamentAsset.Instance.AllBattles.Length)
            {
                return PlayerPrefs.GetInt("afterStoryCurrentBattle", 0);
            }
            // Counts the same-arena battles before the current index, so the first battle of an
            // arena gives 0.
            int index = 0;
            for (int i = 0; i < TournamentAsset.Instance.AllBattles.Length; i++)
            {
                if (TournamentAsset.Instance.AllBattles[TournamentAdapterStatic.GetCurrentBattleIndex()].ArenaNum == TournamentAsset.Instance.AllBattles[i].ArenaNum &&
                    GetCurrentBattleIndex() > i)
                {
                    index++;
                }
            }
            return index;
        }


        /// <summary>
        /// Set by RandomizeIndexAfterStory and used to index BattlesAfterStory.
        /// </summary>
        private static int _indexAfterStory = 0;
        /// <summary>
        /// Base size of an after-story league, and the value the loop in GetCurrentBattle reduces
        /// the count to.
        /// </summary>
        private const int _afterStoryBaseBatlsCount = 20;
        #endregion
    }
}
