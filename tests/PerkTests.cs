/*
 * Tests the level's perk deck through UpgradeManager: a falling item box activates the next perk,
 * only one layer's body collects the hovering box, a full draw gives each perk once in shuffled
 * order, and the box pool rations boxes. ToLevel seeds Random first, so each run draws the same
 * order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PerkTests
{
    // Boot to the title, then the level, as the loading scene would load it.
    static void ToLevel(int seed)
    {
        Play.Start("preload", seed);
        Play.Keys("wait 40", "Return", "wait 5");
        // Loaded directly, skipping the loading scene's wait for a tap; the 2 frames let the level
        // run before anything is checked.
        MySceneLoader.LoadLevel("desert");
        Play.Keys("wait 2");
    }

    [Fact]
    public void ItemBoxInTheLevelActivatesTheNextPerk()
    {
        ToLevel(38);
        GameObject box = GameObject.Find("ItemBox");
        Assert.Empty(UpgradeManager.Instance.strItemList());
        // The box drops on the player after 2.6 s.
        Play.Keys("wait 80");
        Assert.False(box.activeSelf);
        Assert.Equal("lottery\n", UpgradeManager.Instance.strItemList());
        Assert.True(UpgradeManager.Instance.isItemActive(7));
        Assert.Equal(PlayerPrefs.GetInt("PrizeMoney"), GameManager.Instance.getStashMoney());
        Assert.True(GameManager.Instance.getStashMoney() > 0);
    }

    [Fact]
    public void OnlyTheCarsLayerPicksTheBoxUpBeforeItDrops()
    {
        ToLevel(38);
        // The box hovers 6 m above the player until it drops.
        foreach (int layer in new[] { 15, 16 })
        {
            // On the first pass no body exists yet, and on the second the layer 15 body has sat at
            // the box for 10 frames; both must find no perk. Only the layer 16 body, checked after
            // the loop, collects it.
            Assert.Empty(UpgradeManager.Instance.strItemList());
            var body = new GameObject("Body") { layer = layer };
            body.transform.position = GameObject.Find("ItemBox").transform.position;
            body.AddComponent<BoxCollider>();
            body.AddComponent<Rigidbody>().useGravity = false;
            Play.Keys("wait 10");
        }
        Assert.Equal("lottery\n", UpgradeManager.Instance.strItemList());
    }

    [Fact]
    public void DeckIsShuffledAndEachCardComesOnce()
    {
        ToLevel(1);
        UpgradeManager upg = UpgradeManager.Instance;
        for (int i = 0; i < upg.getDeckCount(); i++) upg.ActivateNextItem();
        string[] drawn = upg.strItemList().TrimEnd('\n').Split('\n');
        // The draw is unequal to the name list in order, yet equal once both are sorted: it is
        // shuffled, with each name once.
        Assert.NotEqual(upg.getPerkXPNames(), drawn);
        Assert.Equal(upg.getPerkXPNames().OrderBy(n => n), drawn.OrderBy(n => n));
        // The deck is used up: one more draw gives nothing.
        upg.ActivateNextItem();
        Assert.Equal(drawn.Length, upg.strItemList().TrimEnd('\n').Split('\n').Length);
    }

    [Fact]
    public void PoolHandsOutAtMostOneBoxASecond()
    {
        ToLevel(1);
        Assert.NotNull(ItemPooler.current.getItemBox());
        // A second request right away gets null; 31 frames later a box is handed out again.
        Assert.Null(ItemPooler.current.getItemBox());
        Play.Keys("wait 31");
        Assert.NotNull(ItemPooler.current.getItemBox());
    }
}
