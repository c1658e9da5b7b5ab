using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CharacterStatsTests : GameTest
{
    [Fact]
    public void ConfirmedPointsTakeTheirGoldRaiseTheStatsAndAreLogged()
    {
        Data.CurrentGold = 1000;
        Data.Save();
        Play("click Character", "click Health 2", "click Strength", "wait 1");
        Assert.Equal("12", Text("HealthValue"));
        Assert.Equal("11", Text("StrengthValue"));
        Assert.Equal("2", Text("HealthCount"));
        Assert.Equal("1", Text("StrengthCount"));
        Assert.Equal("400", Text("TotalText"));
        Image saved = Find("StrengthSaved").GetComponent<Image>(), current = Find("StrengthCurrent").GetComponent<Image>();
        Assert.True(current.fillAmount > saved.fillAmount);
        GameObject total = Find("Total");

        Play("click Confirm", "wait 1");
        Assert.Equal(1, Logged("Analytics: Upgrade_HP_9"));
        Assert.Equal(1, Logged("Analytics: Upgrade_HP_10"));
        Assert.Equal(1, Logged("Analytics: Upgrade_ST_9"));
        Assert.False(total.activeSelf);
        Assert.Equal(current.fillAmount, saved.fillAmount);
        GameData.Unload();
        Assert.Equal(600, Data.CurrentGold);
        Assert.Equal(12f, Data.MainCharacter.MaxHealth);
        Assert.Equal(11f, Data.MainCharacter.MaxSterngth);
    }

    [Fact]
    public void CancelOrClosingTheWindowDropsPendingPoints()
    {
        Data.CurrentGold = 1000;
        Data.Save();
        Play("click Character");
        Transform camera = ArmoryMenuCameraController.Instance.transform;
        Assert.Equal(Find("CameraStats").transform.position, camera.position);

        Play("click Endurance", "click Cancel");
        Assert.Equal("10", Text("EnduranceValue"));
        Assert.Equal("100", Text("EndurancePrice"));
        Assert.Equal(10f, Data.MainCharacter.MaxEndurence);

        Play("click Strength", "click Back");
        Assert.Equal(Find("CameraStart").transform.position, camera.position);
        Assert.Equal(10f, Data.MainCharacter.MaxSterngth);
        Assert.Equal(1000, Data.CurrentGold);
    }
}
