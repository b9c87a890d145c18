// The level's item boxes: ItemPooler with its item box prefab, and one box in the level, which
// drops on the player and gives the next perk of the deck.
using UnityEngine;

public static partial class Scenes
{
    static partial void LevelShop()
    {
        GameObject prefab = ItemBox(Host.Prefab("ItemBox"));
        prefab.SetActive(false);
        ItemPooler pooler = Obj("ItemPooler", Vector3.zero).AddComponent<ItemPooler>();
        pooler.itemBox = prefab;
        pooler.count = 3;
        ItemBox(Obj("ItemBox", new Vector3(0f, 6f, 0f)));
    }

    /// <summary>A box that the player's car (layer 16) picks up by touch; its icon blinks through
    /// the perk pictures, the power ones when the next card is a power perk.</summary>
    static GameObject ItemBox(GameObject box)
    {
        BoxCollider trigger = box.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.size = new Vector3(2f, 2f, 2f);
        box.AddComponent<ItemBox>();
        GameObject icon = Obj("Icon", Vector3.zero, box.transform);
        TextureBlink blink = icon.AddComponent<TextureBlink>();
        blink.myRend = icon.AddComponent<MeshRenderer>();
        blink.myTex = new Texture2D[4];
        for (int i = 0; i < blink.myTex.Length; i++) blink.myTex[i] = new Texture2D { name = "perk" + i };
        blink.powerfulItems = new[] { new Texture2D { name = "power0" }, new Texture2D { name = "power1" } };
        return box;
    }
}
