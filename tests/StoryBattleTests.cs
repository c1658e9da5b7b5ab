/*
 * Checks a story battle from start to result. A team win is logged only when the last enemy dies
 * and slows time, the result window shows after a delay, and gold and progress are stored. A loss
 * pays nothing and keeps progress.
 */
using System;
using UnityEngine;
using Xunit;

public class StoryBattleTests : GameTest
{
    [Fact]
    public void ATeamWinPaysKillsAndWinRaisesProgressAndShowsTheResultASecondLater()
    {
        Data.CurrentGold = 100;
        Data.CurrentProgress = 1;
        Data.Save();
        Play("click Tournament", "click Fight");
        Assert.Equal(1, Logged("Analytics: Story_Start_2"));
        // The ally stands at the second spawn point of Team1, and enemy1 at the first of Team2.
        Assert.Equal(Find("Team1").transform.GetChild(1).position, Find("ally1").transform.position);
        Assert.Equal(Find("Team2").transform.GetChild(0).position, Find("enemy1").transform.position);

        Play("kill ally1 by enemy1", "kill enemy1 by player");
        Assert.Equal(0, Logged("Analytics: Story_Win_3"));
        Play("kill enemy2 by player");
        Assert.Equal(1, Logged("Analytics: Story_Win_3"));
        // The win puts the game into slow motion at a time scale of 0.3.
        Assert.Equal(0.3f, Time.timeScale);
        Play("wait 3");
        // At 3 s the result isn't shown yet; it appears by 3.5 s.
        Assert.Null(GameObject.Find("Score"));

        Play("wait 0.5");
        Assert.Equal("2/2", Text("Score"));
        Assert.Equal("15", Text("GoldPerKill"));
        // Two kills × 15 + 80 = 110; MaxGold 30 is already reached at full score, so no MaxGoldAd
        // is offered.
        Assert.Equal("110", Text("TotalGold"));
        Assert.Equal("30", Text("MaxGold"));
        Assert.Null(GameObject.Find("MaxGoldAd"));
        Find("MaxGoldDone");
        Find("Restart");
        Assert.Null(GameObject.Find("Next2"));
        GameData.Unload();
        // The stored gold is 100 + 110 = 210, and progress moves from 1 to 2.
        Assert.Equal(210, Data.CurrentGold);
        Assert.Equal(2, Data.CurrentProgress);
    }

    [Fact]
    public void ALossPaysNothingAndKeepsProgress()
    {
        Data.CurrentGold = 100;
        Data.Save();
        Play("click Tournament", "click Fight", "kill player by enemy1", "wait 3.5");
        Assert.Equal(1, Logged("Analytics: Story_Lose_1"));
        Assert.Equal("Defeat", Text("Title"));
        Assert.Equal("0/1", Text("Score"));
        Assert.Null(GameObject.Find("TotalGold"));
        Find("Restart");
        GameData.Unload();
        // The loss leaves the gold at 100 and progress at 0.
        Assert.Equal(100, Data.CurrentGold);
        Assert.Equal(0, Data.CurrentProgress);
    }
}
