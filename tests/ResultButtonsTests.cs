/*
 * Checks the ad buttons of a story win's result window. DoubleGold doubles the payout, MaxGoldAd
 * raises it to the full-score amount, and Restart replays the won battle, each after an ad. Each
 * new payout replaces the earlier one instead of adding to it. Without internet or without an ad,
 * each button shows a dialog and changes nothing.
 */
using UnityEngine;
using Xunit;

public class ResultButtonsTests : GameTest
{
    /// <summary>
    /// Story battle 2 (two enemies, 15 a kill, 80 for the win) won with one kill of two, gold 100 before.
    /// </summary>
    private void WinWithOneKillOfTwo()
    {
        Data.CurrentGold = 100;
        Data.CurrentProgress = 1;
        Data.Save();
        Play("click Tournament", "click Fight", "kill enemy1 by player", "kill enemy2 by ally1", "wait 3.5");
    }

    [Fact]
    public void DoubleThenMaxGoldReplaceThePayoutAndRestartReplaysTheWonBattle()
    {
        WinWithOneKillOfTwo();
        // One kill at 15 plus 80 for the win makes 95.
        Assert.Equal("95", Text("TotalGold"));
        Play("click DoubleGold");
        Assert.Equal(1, Logged("Analytics: RV_doubleBonus"));
        Assert.Equal("190", Text("TotalGold"));
        Assert.Null(GameObject.Find("DoubleGold"));
        Find("DoubleDone");
        GameData.Unload();
        // The doubled 190 replaces the 95, so 100 + 190 = 290, and progress moved 1 → 2 only once.
        Assert.Equal(290, Data.CurrentGold);
        Assert.Equal(2, Data.CurrentProgress);

        Play("click MaxGoldAd");
        Assert.Equal(1, Logged("Analytics: RV_getMaxReward"));
        // The maximum payout keeps the doubling: (2 kills × 15 + 80) × 2 = 220, so 100 + 220 =
        // 320.
        Assert.Equal("220", Text("TotalGold"));
        Assert.Null(GameObject.Find("MaxGoldAd"));
        Find("MaxGoldDone");
        GameData.Unload();
        Assert.Equal(320, Data.CurrentGold);
        Assert.Equal(2, Data.CurrentProgress);

        // The replay pays 2 × 15 + 80 = 110, giving 320 + 110 = 430, and progress stays 2 because
        // the battle was already won.
        Play("click Restart", "kill enemy1 by player", "kill enemy2 by player", "wait 3.5");
        Assert.Equal(1, Logged("Analytics: RV_againStory"));
        Assert.Equal("2/2", Text("Score"));
        GameData.Unload();
        Assert.Equal(430, Data.CurrentGold);
        Assert.Equal(2, Data.CurrentProgress);
    }

    [Fact]
    public void WithoutInternetOrAnAdTheButtonsShowTheirDialogAndChangeNothing()
    {
        WinWithOneKillOfTwo();
        Play("internet off");
        foreach (string button in new[] { "DoubleGold", "MaxGoldAd", "Restart" })
        {
            Play("click " + button);
            Assert.Equal(XLocalization.Get("internetErrorTitle"), Text("DialogTitle"));
            Assert.Equal(XLocalization.Get("in-apps-internet-description"), Text("DialogText"));
            // Clicking Score closes the dialog, and the button is still there for another try.
            Play("click Score");
            Assert.Null(GameObject.Find("Dialog"));
            Find(button);
        }
        Play("internet on", "ads off", "click DoubleGold");
        Assert.Equal(XLocalization.Get("in-apps-ad-not-found"), Text("DialogTitle"));
        Assert.Equal(0, Logged("Analytics: RV_doubleBonus") + Logged("Analytics: RV_getMaxReward") + Logged("Analytics: RV_againStory"));
        Assert.Equal("95", Text("TotalGold"));
        GameData.Unload();
        // Only the original payout counts: 100 + 95 = 195.
        Assert.Equal(195, Data.CurrentGold);
    }
}
