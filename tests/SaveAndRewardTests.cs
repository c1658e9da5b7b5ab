/*
 * Checks that a fresh save holds the gladius as one object, both carried in the melee slot and in
 * the purchased list, and that a save and reload keep it so. It also drives BattleResultHandler
 * directly, without scenes: a story win pays for kills and the win, and a doubled re-execution
 * replaces the first payout.
 */
using BattleGenerator;
using DZ_RPG_Engine;
using UnityEngine;
using Xunit;

public class SaveAndRewardTests : GameTest
{
    [Fact]
    public void FreshGameHoldsTheGladiusAndASaveComesBackWithIt()
    {
        RPGGameObject gladius = Data.GetPurchasedItems()[0];
        Assert.Equal(WeaponType.OneHanded, ((Weapon)gladius).Weapon_Type);
        Assert.Equal(3, gladius.Appearance);
        // The carried object is the same instance as the purchased item.
        Assert.Same(gladius, Data.MainCharacter.ClosedOnHuman.AllCarringObjects[0].CarredRPGGameObject);
        Assert.Equal(CarringType.MeleeWeapon, Data.MainCharacter.ClosedOnHuman.AllCarringObjects[0].UsedClosingType);

        Data.CurrentGold = 345;
        Data.CurrentProgress = 2;
        Data.Save();
        GameData.Unload();

        Assert.Equal(345, Data.CurrentGold);
        Assert.Equal(2, Data.CurrentProgress);
        RPGGameObject loaded = Data.MainCharacter.ClosedOnHuman.AllCarringObjects[0].CarredRPGGameObject;
        // After the reload, CarredBy points back to the main character, and the slot and the list
        // still share one reference.
        Assert.Same(Data.MainCharacter, loaded.CarredBy);
        Assert.Same(Data.GetPurchasedItems()[0], loaded);
    }

    [Fact]
    public void StoryWinPaysKillsAndWinAndDoublingReplacesThePayout()
    {
        Data.CurrentGold = 100;
        BattleResultHandler handler = new BattleResultHandler(10, 50, 1, 1);
        HumanCharacter[] enemies = { Fighter(), Fighter(), Fighter() };
        BattleSPCommandMatch match = new BattleSPCommandMatch(1, handler, new[] { new[] { Data.MainCharacter }, enemies });

        StaticBattleGenerator.Finish(new BattleResult(match, true, 2));
        // Two kills add 70 (2 × 10 + 50, from the first two handler arguments), so 100 → 170, and
        // progress goes 0 → 1.
        Assert.Equal(170, Data.CurrentGold);
        Assert.Equal(1, Data.CurrentProgress);

        // Reverse takes back the first payout before the doubled run: 170 − 70 + 2 × 70 = 240,
        // while progress stays at 1 and Story_Win_2 is logged only once.
        handler.Reverse();
        handler.RewardMultiplier = 2;
        handler.Execute(StaticBattleGenerator.LastResult);
        Assert.Equal(240, Data.CurrentGold);
        Assert.Equal(1, Data.CurrentProgress);
        Assert.Equal(1, Logged("Analytics: Story_Win_2"));
        GameData.Unload();
        Assert.Equal(240, Data.CurrentGold);
    }

    private static HumanCharacter Fighter()
    {
        return new HumanCharacter(Vector3.zero, Quaternion.identity, 1, 10, 80);
    }
}
