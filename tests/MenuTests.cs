/*
 * Checks main-menu behavior. Windows stack up, and Back returns through them, with the stack
 * surviving a scene reload. Volume sliders set the mixers, and a scene load sets the mixers again
 * from the saved values. A hidden tap-and-hold gesture on Gold adds gold. Analytics events are
 * sent once per user or once per scene load, and the other main menu in scene 3 grants no gold.
 */
using System;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void WindowsStackAndBackReturnsToTheOneBeforeThenTheDefault()
    {
        Play("click Armory");
        Assert.Equal("Armory", Text("Title"));
        // Settings exists only on the default window; Find throws ArgumentException for a name
        // that isn't present.
        Assert.Throws<ArgumentException>(() => Find("Settings"));
        // Opening a window from code pushes it onto the same stack as clicks; the 0.1 s wait lets
        // it appear.
        GladiatorMainMenu.MainMenuManager.Inst.ShowWindow(Scenes.WindowPrefab("window_character"));
        Play("wait 0.1");
        Assert.Equal("Character", Text("Title"));

        Play("click Back");
        Assert.Equal("Armory", Text("Title"));
        // Reloading scene 0 keeps the stack, so Armory is still on top with its tabs.
        Play("scene 0");
        Assert.Equal("Armory", Text("Title"));
        Find("OneHandTab");

        Play("click Back");
        Assert.Equal("Gladiators", Text("Title"));
        Find("Settings");
        Assert.Throws<ArgumentException>(() => Find("Back"));
    }

    [Fact]
    public void SlidersSetTheMixersAndTheNextLoadSetsThemFromTheSavedValues()
    {
        Play("click Settings", "slider Music 0.5", "slider Effects 0.25");
        // A slider at 0.5 gives −5 dB on the music mixer, and a slider at 0.25 gives −25.3125 dB
        // on the effects mixer.
        AssertVolumes(-5f, -25.3125f);

        // The mixers are zeroed so that the check after the reload can only pass if the scene load
        // sets them from the saved values.
        Scenes.MusicMixer.SetFloat("musicVolume", 0);
        Scenes.EffectsMixer.SetFloat("effectVolume", 0);
        Play("scene 0");
        AssertVolumes(-5f, -25.3125f);
        Assert.Equal(0.5f, Find("Music").GetComponent<Slider>().value);
        Assert.Equal(0.25f, Find("Effects").GetComponent<Slider>().value);
    }

    [Fact]
    public void NineTapsAndAHeldTenthAddTenThousandGoldButPlainTapsOrAPauseNothing()
    {
        Play("click Gold 10", "wait 2");
        // Ten plain taps add nothing, and neither does a run broken by a 1.6 s gap before the held
        // tap.
        Play("click Gold 5", "wait 1.6", "click Gold 4", "down Gold", "wait 1.2", "up Gold", "wait 2");
        Assert.Equal(0, Data.CurrentGold);

        // Nine taps followed by a tenth held for 1.2 s add 10000.
        Play("click Gold 9", "down Gold", "wait 1.2", "up Gold", "wait 3");
        Assert.Equal("10000", Text("Gold"));
        GameData.Unload();
        Assert.Equal(10000, Data.CurrentGold);
    }

    [Fact]
    public void AnEventOncePerUserIsSentOnceEverAndOncePerSessionOnceASceneLoad()
    {
        // Across the scene reload the once-per-user event logs once in all, while the
        // once-per-session News event logs once on each side of the reload.
        Play("click Settings", "click Review 2", "click News 2", "scene 0", "click Review", "click News");
        Assert.Equal(1, Logged("Analytics: Settings_Review"));
        Assert.Equal(2, Logged("Analytics: Settings_News"));
    }

    [Fact]
    public void TheOtherMainMenuLeavesTheGoldAlone()
    {
        Play("scene 3");
        GameData.Unload();
        Assert.Equal(0, Data.CurrentGold);
    }

    private static void AssertVolumes(float music, float effects)
    {
        float value;
        Assert.True(Scenes.MusicMixer.GetFloat("musicVolume", out value));
        Assert.Equal(music, value, 3);
        Assert.True(Scenes.EffectsMixer.GetFloat("effectVolume", out value));
        Assert.Equal(effects, value, 3);
    }
}
