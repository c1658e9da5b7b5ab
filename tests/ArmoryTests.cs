/*
 * Drives the armory through GameTest's Play, a script of steps such as "click Armory", then checks
 * on-screen texts, logged analytics lines, the saved gold and purchased items, and what the
 * character carries. Each test first sets and saves the gold, so purchases start from a known
 * balance. The remote-settings test feeds catalogue answers through RemoteSettings.Set by way of
 * Remote. In its finally block it restores the shipped catalogue, because that catalogue outlives
 * a single test.
 */
using System.Collections.Generic;
using System.Linq;
using DZ_RPG_Engine;
using UnityEngine;
using Xunit;

public class ArmoryTests : GameTest
{
    [Fact]
    public void BuyingTakesTheGoldAndWearsTheItemAndEquipPutsAnOwnedOneBackOn()
    {
        Data.CurrentGold = 1000;
        Data.Save();
        Play("click Armory", "click ShieldTab", "click Buy");
        Assert.Equal(1, Logged("Analytics: Market_Buy_buckler"));
        Assert.Equal("Equipped", Text("NotFound"));
        Assert.Equal("Shields 1/3", Text("ShieldCount"));
        GameData.Unload();
        Assert.Equal(1, StaticCharacterCustomizator.HasObjectIn(CarringType.rightHand).Appearance);

        Play("click TwoHandTab", "click Buy");
        GameData.Unload();
        // The test starts with 1000 gold and ends with 250 after both purchases. Three purchased
        // items means one item was owned before any buy, which the Single check in the third test
        // also shows.
        Assert.Equal(250, Data.CurrentGold);
        Assert.Equal(3, Data.GetPurchasedItems().Length);
        Assert.Equal(WeaponType.TwoHanded, ((Weapon)StaticCharacterCustomizator.HasObjectIn(CarringType.MeleeWeapon)).Weapon_Type);
        // Wearing the two-handed weapon empties the right hand, so the buckler is no longer
        // carried.
        Assert.Null(StaticCharacterCustomizator.HasObjectIn(CarringType.rightHand));

        Play("click Store", "click OneHandTab");
        Assert.Equal("Axe", Text("ItemName"));
        Play("click Equip");
        Assert.Equal("Gladius", Text("ItemName"));
        Assert.Equal("Equip", Text("ButtonText"));
        // Buy on an already owned item only puts it back on: the gold stays at 250 and the melee
        // weapon's appearance returns to 3.
        Play("click Buy");
        GameData.Unload();
        Assert.Equal(3, StaticCharacterCustomizator.HasObjectIn(CarringType.MeleeWeapon).Appearance);
        Assert.Equal(250, Data.CurrentGold);
    }

    [Fact]
    public void TheNextButtonIsHiddenOnTheOnlyArmourCard()
    {
        Data.CurrentGold = 1000;
        Data.Save();
        Play("click Armory", "click ArmorTab", "click Buy", "click Equip");
        Assert.Equal("Leather armour", Text("ItemName"));
        // Find throws ArgumentException when it finds no Next object, so this check passes only
        // when the armour card shows no Next.
        Assert.Throws<System.ArgumentException>(() => Find("Next"));
    }

    [Fact]
    public void AnItemOnlyLookedAtIsNotCarriedOnceTheArmoryCloses()
    {
        Data.CurrentGold = 1000;
        Data.Save();
        Play("click Armory", "click TwoHandTab", "click Back", "click Character", "click Health", "click Confirm");
        GameData.Unload();
        // Appearance 3 and a single purchased item are the state before the armory was opened, so
        // viewing the two-handed tab changed neither.
        Assert.Equal(3, StaticCharacterCustomizator.HasObjectIn(CarringType.MeleeWeapon).Appearance);
        Assert.Single(Data.GetPurchasedItems());
    }

    [Fact]
    public void RemoteSettingsOfVersionOneReplaceTheCatalogue()
    {
        try
        {
            Remote(1, "0|1|3|gladius|0", "0|1|7|mace|40", "3|3|2|chain_armor|5");
            Remote(2, "1|1|1|halberd|1");
            Data.CurrentGold = 100;
            Data.Save();
            Play("click Armory", "click Next");
            Assert.Equal("One-handed weapons 1/2", Text("OneHandCount"));
            // Two-handed stays at 0/0, so the version 2 answer with its one item left the version
            // 1 catalogue unchanged.
            Assert.Equal("Two-handed weapons 0/0", Text("TwoHandCount"));
            Assert.Equal("Armours 0/1", Text("ArmorCount"));
            Assert.Equal("Mace", Text("ItemName"));
            Assert.Equal("40", Text("Price"));
        }
        finally
        {
            // The catalogue is static: put the shipped one back for the other tests.
            ItemManagerAsset shipped = Resources.Load<ItemManagerAsset>("ItemManagerAsset");
            // Sends the shipped items as a version 1 answer, then clears the keys so that later
            // tests see no remote settings.
            Remote(1, shipped.AllItems.Select(i => i.Serialize()).ToArray());
            RemoteSettings.Set(new Dictionary<string, string>());
        }
    }

    private static void Remote(int version, params string[] items)
    {
        // The keys are remoteSettingsVersion, itemCount, and item0 onward, one per entry of items.
        Dictionary<string, string> keys = new Dictionary<string, string>
        {
            { "remoteSettingsVersion", version.ToString() }, { "itemCount", items.Length.ToString() }
        };
        for (int i = 0; i < items.Length; i++) keys["item" + i] = items[i];
        RemoteSettings.Set(keys);
        // The catalogue listens from its first use on: use it, so each answer meets it in any test order.
        Assert.NotNull(ItemManagerAsset.Instance);
    }
}
