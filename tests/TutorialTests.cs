/*
 * Checks the tutorial's two steps. Each step slows time to 0.2 and shows its message and hint
 * until the player makes its gesture: a click on AttackButton, then a full left drag on
 * BlockJoystick. Completion is logged a moment after the evade. The second test first leaves a
 * deathmatch through the pause menu, then checks that the tutorial's pause button leads to
 * Settings without sending another Menu_ event.
 */
using TPC_Controller.DZInteractiveObject;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
    [Fact]
    public void TheAttackStepThenTheEvadeStepSlowTimeUntilTheirGestureIsMade()
    {
        Play("click Settings", "click RestartTutorial");
        Transform player = Find("player").transform;
        Assert.Equal("Player", player.GetComponentInChildren<Rigidbody>().gameObject.tag);
        Find("enemy1");

        Play("wait 1.1");
        Assert.Equal(1, Logged("Analytics: Tutorial_Step_Pause1"));
        // After 1.1 s the first step slows time to 0.2 and shows tutorial00 with a click hint; the
        // attack restores a time scale of 1.
        Assert.Equal(0.2f, Time.timeScale);
        Assert.Equal(XLocalization.Get("tutorial00"), Text("MessageText"));
        Find("ClickHint");

        Play("click AttackButton");
        Assert.Equal(1, Logged("Analytics: Tutorial_Step_Attack"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("ClickHint(Clone)"));
        Assert.Null(GameObject.Find("Message"));

        Play("wait 3.6");
        // After the enemy's attack, the second step slows time again, and its message appears 0.5
        // s later.
        Assert.Equal(1, Logged("enemy1 attacks ahead"));
        Assert.Equal(1, Logged("Analytics: Tutorial_Step_Pause2"));
        Assert.Equal(0.2f, Time.timeScale);
        Play("wait 0.5");
        Assert.Equal(XLocalization.Get("tutorial01"), Text("MessageText"));
        Find("SwipeHint");

        Transform body = player.GetComponentInChildren<Human>().transform;
        Vector3 before = body.position;
        // A half drag doesn't count; the full drag does and moves the body one unit against its
        // right vector.
        Play("drag BlockJoystick -0.5 0");
        Assert.Equal(0, Logged("Analytics: Tutorial_Step_Avoid"));
        Play("drag BlockJoystick -1 0");
        Assert.Equal(1, Logged("Analytics: Tutorial_Step_Avoid"));
        Assert.Equal(before - body.right, body.position);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("SwipeHint(Clone)"));
        Assert.Equal(0, Logged("Tutorial completed"));
        Play("wait 1.1");
        // Completion is logged only after 1.1 s more.
        Assert.Equal(1, Logged("Tutorial completed"));
    }

    [Fact]
    public void ThePauseButtonLeadsToTheMenuAfterABattleLeftThroughThePauseMenu()
    {
        Data.CurrentGold = 1000;
        Data.Save();
        // Leaving this deathmatch logs Menu_DM_low; the test then requires that no other Menu_
        // event was logged.
        Play("click Deathmatch", "click Low", "wait 1", "key Escape", "click Menu", "click ConfirmLeave");
        Play("click Back", "click Settings", "click RestartTutorial", "wait 0.5", "click PauseButton");
        Assert.Equal("Settings", Text("Title"));
        Assert.Null(GameObject.Find("AttackButton"));
        Assert.DoesNotContain("Analytics: Menu_", Log.ToString().Replace("Analytics: Menu_DM_low", ""));
    }
}
