/*
 * Checks battles past the end of the story. Each extra battle raises the gold reward by
 * AfterStoryRewardDelta. The leagues hold 20 battles, then 25. CurrentProgress stays at the story
 * length while the league index advances and rolls over.
 */
using BattleGenerator;
using UnityEngine;
using Xunit;

public class TournamentTests : GameTest
{
    [Fact]
    public void AfterTheStoryGoldGrowsWithBattlesPlayedAndTheLeagueRollsOver()
    {
        TournamentAsset.BattleParameters[] story = TournamentAsset.Instance.AllBattles;
        int lastGold = story[story.Length - 1].GoldReward;
        int delta = TournamentAsset.Instance.AfterStoryRewardDelta;
        // Progress starts at the last story battle, so the next increase ends the story.
        Data.CurrentProgress = story.Length - 1;

        TournamentAdapterStatic.IncreaseGameProgress(1);
        Assert.Equal(story.Length, Data.CurrentProgress);
        Assert.Equal(lastGold + delta, TournamentAdapterStatic.GetCurrentBattle().GoldReward);
        Assert.Equal(20, TournamentAdapterStatic.GetCurrentLigaBattlesCount());
        Assert.Equal(3, TournamentAdapterStatic.GetCurrentLigaNum());

        for (int i = 0; i < 19; i++) TournamentAdapterStatic.IncreaseGameProgress(1);
        Assert.Equal(19, TournamentAdapterStatic.GetCurrentLigaBattleIndex());
        // After 20 battles past the story, the reward is lastGold + 20 × delta.
        Assert.Equal(lastGold + 20 * delta, TournamentAdapterStatic.GetCurrentBattle().GoldReward);

        TournamentAdapterStatic.IncreaseGameProgress(1);
        // The 21st battle rolls over to league 4 at index 0, with 25 battles and two after-story
        // colors that differ.
        Assert.Equal(0, TournamentAdapterStatic.GetCurrentLigaBattleIndex());
        Assert.Equal(25, TournamentAdapterStatic.GetCurrentLigaBattlesCount());
        Assert.Equal(4, TournamentAdapterStatic.GetCurrentLigaNum());
        Assert.Equal(lastGold + 21 * delta, TournamentAdapterStatic.GetCurrentBattle().GoldReward);
        Assert.NotEqual(PlayerPrefs.GetInt("afterStoryColor0"), PlayerPrefs.GetInt("afterStoryColor1"));
        // Progress stays capped at the story length throughout.
        Assert.Equal(story.Length, Data.CurrentProgress);
    }
}
