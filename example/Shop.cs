// The garage and shop scene, the perk deck scene, and what the shop needs on the GameManager prefab.
using UnityEngine;
using T = ButtonScriptCS.ButtonType;

public static partial class Scenes
{
    /// <summary>Browse the cars (left and right), their paint, weapons and mods; buy upgrade steps
    /// with Return; Buy opens the popup for a car not owned (Return confirms, Escape cancels, E asks
    /// the store), or goes on to stage select with an owned one.</summary>
    static void Shop()
    {
        MainCamera(new Vector3(0f, 0f, -10f));
        Obj("ResetShopActivity", Vector3.zero).AddComponent<ResetShopActivity>();
        GameObject popup = ShopPopup();
        ButtonScriptCS[] buttons = Column(0f, 6f,
            ("Car", T.Vehicle, "", null),
            ("Paint", T.UpgradeBrowse, "", null),
            ("Turbo", T.UpgradePurchase, "lang_upgrade", null),
            ("Armor", T.UpgradePurchase, "lang_upgrade", null),
            ("Firepower", T.UpgradePurchase, "lang_upgrade", null),
            ("Weapon", T.Weapon, "", null),
            ("Mod", T.Mod, "", null),
            ("Buy", T.Purchase, "lang_buy", "stageSelect"),
            ("Perks", T.GoTo, "lang_perks", "perks"),
            ("Back", T.GoBack, "lang_back", null));
        foreach (int i in new[] { 0, 1, 5, 6 }) buttons[i].horizontalList = true;
        buttons[0].uppercase = true;
        buttons[1].prefix = "PAINT";
        buttons[1].gameObject.AddComponent<UpgradeButton>();
        int[] upgradeTypes = { 0, 2, 3 };
        for (int i = 0; i < 3; i++)
        {
            buttons[2 + i].suffix = " " + buttons[2 + i].name.ToUpper();
            buttons[2 + i].gameObject.AddComponent<UpgradeButton>().upgradeType = upgradeTypes[i];
        }
        buttons[7].popupGO = popup;

        for (int skill = 0; skill < 3; skill++)
        {
            TextMesh info = Text("CarInfo" + skill, new Vector3(-8f, 6f - 2f * skill, 0f));
            info.gameObject.AddComponent<CarInfo>().skill = skill;
        }
        for (int car = 0; car < 3; car++)
            Text("ForSale" + car, new Vector3(-8f, -2f - car, 0f), "CAR " + (car + 1) + " FOR SALE").gameObject.AddComponent<ForSaleCheck>().id = car;
        TextMesh afford = Text("CanAfford", new Vector3(8f, 6f, 0f), "CAN AFFORD");
        afford.gameObject.AddComponent<HideIfNoMoney>().myRend = afford.GetComponent<Renderer>();
        TextMesh ad = Text("Ad", new Vector3(0f, 8f, 0f));
        ad.gameObject.AddComponent<TextAd>().myText = ad;
        TextMesh player2 = Text("Player2", new Vector3(8f, -6f, 0f));
        player2.gameObject.AddComponent<MultiplayerInfo>().myText = player2;
    }

    /// <summary>The purchase popup: its text, confirm and cancel, and the store's button with its
    /// price, which E presses.</summary>
    static GameObject ShopPopup()
    {
        GameObject popup = Obj("Popup", new Vector3(12f, 0f, -1f));
        popup.AddComponent<Popup>().myText = Text("PopupText", new Vector3(0f, 2f, 0f), "", popup.transform);
        ButtonScriptCS confirm = Button("Confirm", T.ConfirmPurchase, new Vector3(0f, 0f, 0f), "lang_confirm", parent: popup.transform);
        ButtonScriptCS cancel = Button("Cancel", T.CancelPurchase, new Vector3(0f, -1.5f, 0f), "lang_cancel", parent: popup.transform);
        ButtonScriptCS iap = Button("IAP", T.IAP, new Vector3(0f, -3f, 0f), "lang_purchaseIAP", parent: popup.transform);
        foreach (ButtonScriptCS b in new[] { confirm, cancel, iap }) b.popupGO = popup;
        iap.gameObject.AddComponent<GamepadTriggerInput>();
        HideIAPNag nag = iap.gameObject.AddComponent<HideIAPNag>();
        nag.myText = Text("IAPPrice", new Vector3(0f, -4f, 0f), "", popup.transform);
        nag.rendi = iap.gameObject.AddComponent<SpriteRenderer>();
        nag.colli = iap.GetComponent<BoxCollider>();
        Obj("IAPBrowseLeft", new Vector3(-4f, -3f, 0f), popup.transform).AddComponent<IAPBrowse>().negative = true;
        Obj("IAPBrowseRight", new Vector3(4f, -3f, 0f), popup.transform).AddComponent<IAPBrowse>();
        return popup;
    }

    /// <summary>The perk deck: its cards in order, a slot button for each card, the description.</summary>
    static void Perks()
    {
        MainCamera(new Vector3(0f, 0f, -10f));
        TextMesh order = Text("DeckOrder", new Vector3(-8f, 6f, 0f));
        order.gameObject.AddComponent<TextDeckData>().myText = order;
        TextMesh description = Text("PerkDescription", new Vector3(0f, -8f, 0f));
        description.gameObject.AddComponent<TextPerkDescription>().myText = description;
        GameObject slots = Obj("Slots", new Vector3(4f, 6f, 0f));
        ButtonScriptCS slot = Button("perkSlot (0)", T.PerkDeckOrganizer, Vector3.zero, "", active: true, parent: slots.transform);
        slot.GetComponent<BoxCollider>().size = new Vector3(6f, 0.25f, 0.5f);
        slot.gameObject.AddComponent<TextDeckSlotData>().myText = slot.myText;
        slots.AddComponent<PerkButtonCreator>().instanssi = slot.gameObject;
        Button("Back", T.GoTo, new Vector3(4f, -2f, 0f), "lang_back", "shop");
    }

    /// <summary>The GameManager prefab's car paints and the prefabs of the perk effects.</summary>
    static void ShopFields(GameManager gm)
    {
        gm.textures = new Texture2D[9];
        for (int i = 0; i < gm.textures.Length; i++) gm.textures[i] = new Texture2D { name = "paint" + i };
        gm.reBirth = Host.Prefab("ReBirth");
        gm.helper = Host.Prefab("Sidekick");
        gm.drone = Host.Prefab("Drone");
        gm.guiText = Host.Prefab("GUIText");
        gm.guiText.AddComponent<MeshRenderer>();
        gm.guiText.AddComponent<TextMesh>().characterSize = 0.15f;
    }
}
