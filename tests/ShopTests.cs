/*
 * Covers the garage: buying a car through its confirm popup, keeping the owned and selected car
 * across Play.Restart, refusing a price one short, and turbo upgrades priced by the car's
 * multiplier. ToShop hands money over with RewardPlayer only after the garage has loaded, and Buy
 * steps from the car row to the Buy button.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
    // Fresh boot through the language choice to the title, then Garage.
    static void ToShop(int money)
    {
        Play.Start("preload");
        Play.Keys("wait 40", "Return", "wait 5", "DownArrow", "Return", "wait 20");
        GameManager.Instance.RewardPlayer(money);
    }

    // From the car row down to Buy, pressed.
    static void Buy()
    {
        for (int i = 0; i < 7; i++) Play.Keys("DownArrow");
        Play.Keys("Return", "wait 5");
    }

    [Fact]
    public void CarBoughtThroughThePopupCostsItsPriceAndIsOwnedAfterARestart()
    {
        ToShop(300000);
        // Two steps right is the car that costs 115000.
        Play.Keys("RightArrow", "RightArrow");
        Buy();
        // Return confirms the popup, and the price comes off the stash.
        Play.Keys("Return", "wait 5");
        Assert.Equal(300000 - 115000, GameManager.Instance.getStashMoney());
        Play.Restart();
        Play.Keys("DownArrow", "Return", "wait 20");
        Assert.Equal(185000, GameManager.Instance.getStashMoney());
        // The selected car is owned now, so Buy leads on to stage select instead of charging
        // again; the stash was still 185000 just before.
        Buy();
        Play.Keys("wait 40");
        Assert.Equal("stageSelect", Host.activeScene);
    }

    [Fact]
    public void CarChosenInTheShopIsTheOneDrivenAfterARestart()
    {
        // Car 5 has 6 HP, car 0 has 3.
        ToShop(232000);
        // Five steps right select car 5, bought with the 232000 given.
        for (int i = 0; i < 5; i++) Play.Keys("RightArrow");
        Buy();
        Play.Keys("Return", "wait 5");
        Play.Restart();
        // From the title: Start, stage select's Start, then a tap to leave the loading scene.
        Play.Keys("Return", "wait 10", "DownArrow", "Return", "wait 60", "Mouse0", "wait 30");
        Assert.Equal("desert", Host.activeScene);
        // Six hit points show the player drives car 5 and not car 0.
        Assert.Equal(6, GameManager.Instance.getPlayerTransform().GetComponent<Hitpoints>().hp);
    }

    [Fact]
    public void TooLittleMoneyBuysNothingAndTheExactPriceIsEnough()
    {
        // One short of that car's 115000.
        ToShop(114999);
        Play.Keys("RightArrow", "RightArrow");
        Buy();
        Assert.StartsWith("NOT ENOUGH MONEY", GameObject.Find("PopupText").GetComponent<TextMesh>().text);
        // After Return the popup phase is still reported, and neither the money nor the ownership
        // has changed.
        Play.Keys("Return", "wait 5");
        Assert.True(UpgradeManager.Instance.PopupPhase());
        Assert.Equal(114999, GameManager.Instance.getStashMoney());
        Assert.False(UpgradeManager.Instance.isCurrentItemPurchased());
        GameManager.Instance.RewardPlayer(1);
        // One more makes exactly 115000, which CreditOK accepts.
        Assert.True(UpgradeManager.Instance.CreditOK());
    }

    [Fact]
    public void UpgradeNeedsTheMoneyAndStopsAtItsCap()
    {
        ToShop(0);
        // Two rows down is turbo. Return with no money leaves it at level 1.
        Play.Keys("DownArrow", "DownArrow", "Return");
        Assert.Equal(1, UpgradeManager.Instance.getCVTurbo());
        // The sedan's steps cost 1000 and 2500 times its multiplier of 1.2.
        GameManager.Instance.RewardPlayer(10000);
        // Three presses: two steps are bought for 1200 and 3000, and the third finds turbo at its
        // cap of 3, leaving 10000 - 4200 = 5800.
        Play.Keys("Return", "Return", "Return");
        Assert.Equal(3, UpgradeManager.Instance.getCVTurbo());
        Assert.Equal(10000 - 1200 - 3000, GameManager.Instance.getStashMoney());
    }
}
