/*
 * Checks the store popup for a locked map. Without a paid answer from UnityPurchasing, E closes
 * the popup and nothing unlocks or is charged. After PayNext the map unlocks, and the purchase is
 * still there after Play.Restart.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests
{
    // Fresh boot, stage select, the second map (locked), Start: its purchase popup opens.
    static void ToMapPopup()
    {
        Play.Start("preload");
        Play.Keys("wait 40", "Return", "wait 5", "Return", "wait 20", "RightArrow", "DownArrow", "Return", "wait 5");
    }

    /// <summary>
    /// Exact match against each on-screen text, so the price must be a text of its own.
    /// </summary>
    static bool OnScreen(string text) => Host.Texts().Any(t => t.text == text);

    [Fact]
    public void StoreButtonShowsThePriceAndIsNotPaid()
    {
        ToMapPopup();
        Assert.True(UpgradeManager.Instance.PopupPhase());
        Assert.True(OnScreen(UnityPurchasing.Price));
        Play.Keys("E");
        Assert.False(UpgradeManager.Instance.PopupPhase());
        Assert.False(GameManager.Instance.isMapUnlocked("winter"));
        Assert.Equal(0, GameManager.Instance.getStashMoney());
    }

    [Fact]
    public void PaidAnswerUnlocksTheItemAcrossARestart()
    {
        ToMapPopup();
        UnityPurchasing.PayNext();
        Play.Keys("E");
        Assert.True(GameManager.Instance.isMapUnlocked("winter"));
        Play.Restart();
        Assert.True(GameManager.Instance.isMapUnlocked("winter"));
        // After the restart the unlock shows as the misty_fields item purchased, while
        // martins_valley, never paid for, stays unbought.
        Assert.True(UpgradeManager.Instance.IAPItemList["misty_fields"].purchased);
        Assert.False(UpgradeManager.Instance.IAPItemList["martins_valley"].purchased);
    }
}
