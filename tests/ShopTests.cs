/*
 * Checks the shop's purchase handling. A paid answer for a known gold pack adds its gold and shows
 * its card, while an unknown product shows only its title. The gold checker completes a purchase
 * only while the shop window is closed. An unpaid answer shows the error panel, whose Repeat
 * button is set to the same pack.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void PaidAnswerAddsThePacksGoldAndShowsItsCardAnUnknownProductOnlyItsTitle()
    {
        Play("click Shop");
        // The completion handler is called directly with a product; the 0.1 s wait lets the bonus
        // card appear.
        InAppsManager.Instance.OnCompletePurchased(new Product("com.lornemex.gwf.gold5000", "5000 gold"));
        Play("wait 0.1");
        Assert.Equal(1, Logged("Analytics: Purchase_InApp_gold5000"));
        Assert.Equal("gold5000", Find("BonusIcon").GetComponent<Image>().sprite.name);
        Assert.Equal("5000", Text("BonusText"));
        GameData.Unload();
        Assert.Equal(5000, Data.CurrentGold);

        Play("click CompletePanel");
        // An id that matches no pack shows the product's title as the text and adds no gold.
        InAppsManager.Instance.OnCompletePurchased(new Product("com.lornemex.gwf.other", "Mystery pack"));
        Play("wait 0.1");
        Assert.Equal("Mystery pack", Text("BonusText"));
        Assert.Equal(5000, Data.CurrentGold);
    }

    [Fact]
    public void GoldCheckerCompletesAPurchaseOnlyWhileTheShopIsClosed()
    {
        Play("click Shop");
        InAppsGoldChecker checker = UnityEngine.Object.FindObjectOfType<InAppsGoldChecker>();
        Product pack = new Product("com.lornemex.gwf.gold1000", "1000 gold");
        checker.SpawnIapWindow(pack);
        // While the shop is open, the checker adds no gold.
        Assert.Equal(0, Data.CurrentGold);

        Play("click Close");
        checker.SpawnIapWindow(pack);
        Play("wait 0.1");
        Assert.Equal(1000, Data.CurrentGold);
        Assert.NotNull(Find("Gold1000"));
        Assert.Equal("1000", Text("BonusText"));
    }

    [Fact]
    public void UnpaidAnswerShowsTheErrorPanelWithRepeatForThatPack()
    {
        Play("click Shop", "click Gold5000");
        GameObject spinner = Find("Spinner");
        Play("wait 1.2");
        // After 1.2 s the spinner is hidden and the failure panel offers Repeat instead of Ok.
        Assert.False(spinner.activeSelf);
        Assert.Equal("Purchase failed", Text("ErrorTitle"));
        Assert.Equal("The purchase could not be completed. Try again?", Text("ErrorText"));
        Assert.Equal("com.lornemex.gwf.gold5000", Find("Repeat").GetComponent<IAPButton>().productId);
        Assert.Throws<ArgumentException>(() => Find("Ok"));

        Play("click ErrorClose");
        Assert.Throws<ArgumentException>(() => Find("ErrorPanel"));
        Assert.Equal(0, Data.CurrentGold);
    }
}
