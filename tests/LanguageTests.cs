/*
 * Boots from preload, moves the language choice right once and confirms it, so the title shows
 * "JOUER". Play.Restart reuses the same prefs file, so the title comes back in French without
 * asking again.
 */
using UnityEngine;
using Xunit;

public class LanguageTests
{
    [Fact]
    public void BrowsingTheLanguageTranslatesTheMenusAndIsKept()
    {
        Play.Start("preload");
        Play.Keys("wait 40", "RightArrow", "Return", "wait 5");
        Assert.Equal("title", Host.activeScene);
        Assert.Contains("JOUER", Play.Screen());
        Play.Restart();
        Assert.Equal("title", Host.activeScene);
        Assert.Contains("JOUER", Play.Screen());
        // The title's Language button asks again; left twice from French wraps to Finnish.
        Play.Keys("DownArrow", "DownArrow", "DownArrow", "DownArrow", "Return", "wait 5", "LeftArrow", "LeftArrow", "Return", "wait 5");
        Assert.Contains("PELAA", Play.Screen());
    }
}
