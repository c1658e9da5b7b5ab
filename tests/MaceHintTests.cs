/*
 * Checks the hint that offers a mace at story battle 5. Every second loss there with the starting
 * gladius opens the hint. It shows the missing gold when the player can't pay and a buy button
 * when they can, and it also offers a watched ad. The loss counters of OnFailNeedWeapon are static
 * and outlive a test, so each test zeroes them by reflection first. Once the mace is bought and
 * sits in the melee slot, later losses neither log the gladius start nor open the hint.
 */
using System.Linq;
using System.Reflection;
using BattleGenerator;
using DZ_RPG_Engine;
using UnityEngine;
using Xunit;

public class MaceHintTests : GameTest
{
    /// <summary>
    /// At story battle index 4 with the given gold, its loss counter as in a fresh game (it is static).
    /// </summary>
    private void AtTheFifthBattle(int gold)
    {
        // Both static fields are reset to 0; otherwise a count left by an earlier test would shift
        // which loss opens the hint.
        foreach (string counter in new[] { "_failsCount", "_currentBattle" })
        {
            typeof(OnFailNeedWeapon).GetField(counter, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        }
        Data.CurrentGold = gold;
        // Progress is a zero-based battle index, so 4 is the fifth battle.
        Data.CurrentProgress = 4;
        Data.Save();
        Play("click Tournament");
    }

    private void Lose()
    {
        // Waiting 3.5 s after the player's death lets the result window with ToMenu appear.
        Play("click Fight", "kill player by enemy1", "wait 3.5");
    }

    [Fact]
    public void EverySecondLossWithTheGladiusOpensTheHintWithTheMissingGold()
    {
        AtTheFifthBattle(50);
        Lose();
        Assert.Equal(1, Logged("Analytics: Start_5th_battle_with_Gladius"));
        // The first loss only logs the start with the gladius; the window opens on the second.
        Assert.Null(GameObject.Find("NeedWeaponWindow"));
        Play("click ToMenu");
        Lose();
        Assert.Equal(1, Logged("Analytics: Show_help_window_with_Mace"));
        // With 50 gold held and the mace at 120 (500 → 380 in the next test), 70 is missing.
        Assert.Equal("70", Text("NeededGold"));
        Find("MaceAds");
        Assert.Null(GameObject.Find("MaceBuy"));

        Play("click ToMenu");
        Lose();
        Assert.Null(GameObject.Find("NeedWeaponWindow"));
        Play("click ToMenu");
        Lose();
        Assert.Equal(4, Logged("Analytics: Start_5th_battle_with_Gladius"));
        // Losses three and four repeat the cycle: no window on the third and a window on the
        // fourth, so there are two showings for four starts.
        Assert.Equal(2, Logged("Analytics: Show_help_window_with_Mace"));
    }

    [Fact]
    public void BuyingTheMaceTakes120AndPutsItInTheWeaponHandSoTheHintStops()
    {
        AtTheFifthBattle(500);
        Lose();
        Play("click ToMenu");
        Lose();
        Assert.Null(GameObject.Find("NeededGold"));
        Play("click MaceBuy");
        Assert.Equal(1, Logged("Analytics: Help_window_with_Mace_Buy"));
        Find("MaceOwned");
        GameData.Unload();
        Assert.Equal(380, Data.CurrentGold);
        Weapon carried = (Weapon)Data.MainCharacter.ClosedOnHuman.AllCarringObjects.Single(c => c.UsedClosingType == CarringType.MeleeWeapon).CarredRPGGameObject;
        // The bought mace has Appearance 7 and has replaced the gladius (Appearance 3) in the
        // melee slot.
        Assert.Equal(7, carried.Appearance);
        Assert.Contains(carried, Data.GetPurchasedItems());

        Play("click ToMenu");
        Lose();
        Play("click ToMenu");
        Lose();
        Assert.Equal(2, Logged("Analytics: Start_5th_battle_with_Gladius"));
        Assert.Null(GameObject.Find("NeedWeaponWindow"));
    }

    [Fact]
    public void TheAdPathGrantsTheMaceOnlyOnceTheAdIsWatched()
    {
        AtTheFifthBattle(50);
        Lose();
        Play("click ToMenu");
        Lose();
        // With the internet off, the ad button opens only a Dialog; the single purchased item and
        // the gladius in the melee slot show that nothing was granted.
        AdsManager.InternetOn = false;
        Play("click MaceAds");
        Find("Dialog");
        Assert.Single(Data.GetPurchasedItems());
        Assert.Equal(3, StaticCharacterCustomizator.HasObjectIn(CarringType.MeleeWeapon).Appearance);

        AdsManager.InternetOn = true;
        Play("click Title", "click MaceAds");
        Assert.Equal(1, Logged("Ads: rewarded video getItemMarket watched"));
        // The ad path equips the mace without logging the Equip event.
        Assert.Equal(0, Logged("Analytics: Help_window_with_Mace_Equip"));
        GameData.Unload();
        Assert.Equal(0, Data.CurrentGold);
        Assert.Equal(7, StaticCharacterCustomizator.HasObjectIn(CarringType.MeleeWeapon).Appearance);
        Assert.Equal(2, Data.GetPurchasedItems().Length);
    }
}
