/*
 * Drives the character window through the test host and checks stat upgrades. Pending points raise
 * the shown values and bars before anything is paid. Confirm charges the gold, stores the stats
 * and logs one analytics line for each new level, while Cancel or Back discards the pending
 * points. Each test saves its gold first so the window reads it, then reloads the save with
 * GameData.Unload before checking what was stored.
 */
using DZ_RPG_Engine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CharacterStatsTests : GameTest
{
    [Fact]
    public void ConfirmedPointsTakeTheirGoldRaiseTheStatsAndAreLogged()
    {
        Data.CurrentGold = 1000;
        // The shield goes into the right hand beside the starting gladius, so two weapons are
        // carried when the speed bar is measured.
        Data.MainCharacter.ClosedOnHuman.TryCarryObject(CarringType.rightHand, RPGObjectsAsset.Instance.GetWeapon(1, WeaponType.Shield));
        Data.Save();
        Play("click Character", "click Health 2", "click Strength", "wait 1");
        // The speed bar follows the heaviest weapon carried (the gladius, 3), not the last (the buckler, 2).
        Assert.Equal(1 / Mathf.Sqrt(3), Find("SpeedSaved").GetComponent<Image>().fillAmount, 3);
        Assert.Equal("12", Text("HealthValue"));
        Assert.Equal("11", Text("StrengthValue"));
        Assert.Equal("2", Text("HealthCount"));
        Assert.Equal("1", Text("StrengthCount"));
        // The three pending points (two Health, one Strength) come to 400 gold, and nothing is
        // charged yet: the later check of 600 is 1000 − 400, taken only on Confirm.
        Assert.Equal("400", Text("TotalText"));
        Image saved = Find("StrengthSaved").GetComponent<Image>(), current = Find("StrengthCurrent").GetComponent<Image>();
        Assert.True(current.fillAmount > saved.fillAmount);
        GameObject total = Find("Total");

        Play("click Confirm", "wait 1");
        // One line is logged for each level reached, so Health 10 → 12 logs HP_11 and HP_12, and
        // Strength 10 → 11 logs ST_11.
        Assert.Equal(1, Logged("Analytics: Upgrade_HP_11"));
        Assert.Equal(1, Logged("Analytics: Upgrade_HP_12"));
        Assert.Equal(1, Logged("Analytics: Upgrade_ST_11"));
        Assert.False(total.activeSelf);
        Assert.Equal(current.fillAmount, saved.fillAmount);
        // Unload drops the data held in memory, so Data reads the saved file back and proves the
        // upgrade was written.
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

        // Back closes the window with a Strength point pending; the camera returns to CameraStart,
        // and neither the stat nor the 1000 gold changes.
        Play("click Strength", "click Back");
        Assert.Equal(Find("CameraStart").transform.position, camera.position);
        Assert.Equal(10f, Data.MainCharacter.MaxSterngth);
        Assert.Equal(1000, Data.CurrentGold);
    }
}
