/*
 * Checks deathmatch stakes and payouts. Choosing a stake takes the bet at the start. A win pays
 * for each kill plus a win bonus and leaves story progress alone. Leaving through the pause menu
 * keeps only the bet already taken, and a story battle left the same way costs nothing.
 */
using BattleGenerator;
using UnityEngine;
using Xunit;

public class DeathmatchTests : GameTest
{
    [Fact]
    public void AWinTakesTheBetAndPaysKillsAndWin()
    {
        Data.CurrentGold = 1000;
        Data.Save();
        Play("click Deathmatch", "click Medium");
        Assert.Equal(150, DeathMatchSettings.CurrentBet);
        Assert.Equal(1, Logged("Analytics: DM_Start_medium"));
        Vector3 player = Find("player").transform.position;
        // The player spawns 15 units from the origin, and after 2.1 s each of the three enemies is
        // at least 10 units away.
        Assert.Equal(15f, player.magnitude, 3);

        Play("wait 2.1");
        for (int n = 1; n <= 3; n++)
        {
            Assert.True(Vector3.Distance(player, Find("enemy" + n).transform.position) >= 10);
            Play("kill enemy" + n + " by player", "wait 1");
        }
        Assert.Equal(1, Logged("Analytics: DM_Win_medium"));
        Play("wait 3");
        Assert.Equal("3/3", Text("Score"));
        Find("Next2");
        Assert.Null(GameObject.Find("Restart"));
        GameData.Unload();
        // The gold is 1000 − 150 bet + 3 kills × 50 + 300 for the win = 1300, and progress stays
        // 0.
        Assert.Equal(1000 - 150 + 3 * 50 + 300, Data.CurrentGold);
        Assert.Equal(0, Data.CurrentProgress);
    }

    [Fact]
    public void ThePauseMenuLeavesADeathmatchForItsBetAndAStoryBattleForNothing()
    {
        Data.CurrentGold = 1000;
        Data.Save();
        Play("click Deathmatch", "click Low", "key Escape");
        Find("PausePanel");
        float time = Time.time;
        Play("wait 1");
        // Time.time stands still across the 1 s wait, so the pause panel has stopped the clock;
        // the second Escape closes the panel and restores a time scale of 1.
        Assert.Equal(time, Time.time);
        Play("key Escape");
        Assert.Null(GameObject.Find("PausePanel(Clone)"));
        Assert.Equal(1f, Time.timeScale);
        Play("key Escape", "click Menu", "click ConfirmLeave");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, Logged("Analytics: Menu_DM_low"));
        Assert.Equal("Deathmatch", Text("Title"));
        GameData.Unload();
        // The low stake cost 50 (1000 → 950), and leaving returned none of it.
        Assert.Equal(950, Data.CurrentGold);

        Play("click Back", "click Tournament", "click Fight", "key Escape", "click Menu");
        Assert.Equal(1, Logged("Analytics: Menu_Story_1"));
        Assert.Equal("Tournament", Text("Title"));
        GameData.Unload();
        // The story battle left through the pause menu leaves the gold at 950.
        Assert.Equal(950, Data.CurrentGold);
    }
}
