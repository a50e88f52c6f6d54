/*
 * Builds the game under one "Canvas" root, which stays inactive while each manager is added.
 * Fields are filled in as the scene would fill them, placeholders are moved under their parents or
 * turned into prefabs, and buttons are hooked up. Every panel except home is hidden, then the root
 * is switched on. Tap, Swipe and Show look only at active objects, found by walking the tree depth
 * first in child order. Hit posts a health event through the dispatcher, and Wait moves time on in
 * fixed frames.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DanielLochner.Assets.SimpleScrollSnap;
using DemoObserver;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the game's objects and wires them as the Unity scene would, then lets a
/// player tap, swipe, hit, wait and look.
/// </summary>
public static class Scene
{
    /// <summary>
    /// The step Wait ticks by: one second is 10 ticks.
    /// </summary>
    public const float Frame = 0.1f;
    public static GameObject Root;
    private static GameObject prefabs;

    public static void Build()
    {
        // When Build runs again, the previous scene's root is switched off.
        Root?.SetActive(false);
        // A fresh dispatcher becomes the static instance before any manager is added, so their
        // listeners register with it and the old scene's listeners are dropped.
        new GameObject("EventDispatcher").AddComponent<EventDispatcher>();
        Root = new GameObject("Canvas");
        Root.SetActive(false);
        prefabs = Child("Prefabs", Root);
        // The holder is inactive, so Active never reaches below it, and Tap and Show skip the
        // prefabs.
        prefabs.SetActive(false);

        var target = Root.AddComponent<MultiTarget>();
        var game = Root.AddComponent<GameManager>();
        // Load reads Data/<name>.json next to the executable.
        game.config = Load<GameConfig>("GameConfig");
        game.itemData = Load<ItemData>("ItemData");
        game.weaponData = Load<WeaponData>("WeaponData");
        var ui = Root.AddComponent<UIManager>();
        // PlayAudio indexes clips by (int)AudioType, so Win must come first at index 0 and Lose
        // second at index 1.
        Root.AddComponent<AudioManager>().clips = new[] { new AudioClip { name = "Win" }, new AudioClip { name = "Lose" } };
        Root.AddComponent<GameController>().coinGetInLevel = 25;
        var campaign = Root.AddComponent<CampaignController>();
        var survival = Root.AddComponent<SurvivalController>();
        var bossMode = Root.AddComponent<BossModeController>();
        var pooler = Root.AddComponent<ItemPooler>();
        Root.AddComponent<ManagerAds>();
        var store = Root.AddComponent<IAPManager>();

        var stages = ui.campaignPanel.AddComponent<ShowStage>();
        stages.lockColor = new Color(0.5f, 0.5f, 0.5f);
        stages.unlockColor = Color.white;
        Move(stages.stageMap, stages.content);
        Prefab<StageUI>(stages.prefab);
        var levels = Child("levelMap", ui.campaignPanel).AddComponent<ShowLevel>();
        // The ShowLevel's own object replaces its levelMap placeholder, so the map and the
        // component are the same object.
        Wire(ref levels.levelMap, levels.gameObject);
        stages.showLevel = levels;
        levels.stageRewardCount = 40;
        // Makes 20 cells named Level1 to Level20, one for each of GameManager's 20 levels per
        // stage.
        levels.levels = Enumerable.Range(1, 20).Select(i => Child("Level" + i, levels.gameObject).AddComponent<CampaignLV>()).ToList();
        Popup(levels.rewardPopup);
        // The level map stays hidden until the stage screen opens it.
        levels.gameObject.SetActive(false);
        Home(ui.campaignPanel);

        var bosses = ui.bossPanel.AddComponent<ShowBossUI>();
        bosses.coinPrize = 40;
        // Makes 20 carousel panels named Boss1 to Boss20, one for each of GameManager's 20 bosses.
        bosses.items = Enumerable.Range(1, 20).Select(i => Child("Boss" + i, bosses.snapScroll.gameObject).AddComponent<BossItem>()).ToList();
        // Selecting a carousel panel, for example through Swipe, calls the boss screen's handler.
        bosses.snapScroll.onPanelSelected.AddListener(bosses.OnSelectedPanel);
        Home(ui.bossPanel);

        var shop = ui.shopPanel.AddComponent<ShopManager>();
        shop.skinData = game.weaponData;
        shop.boxs = Enumerable.Range(0, 5).Select(i => new Sprite { name = "box" + i }).ToList();
        Move(shop.normalShop, shop.titleIcon, shop.showSkinBtn, shop.showWeaponbtn, shop.showRingBtn, shop.showHelmetbtn,
            shop.showArmorBtn, shop.showBootBtn, shop.skinShop.transform, shop.itemShop.transform, shop.itemInfor.transform);
        Move(shop.itemInfor, shop.itemName, shop.boxItem, shop.itemIcon, shop.line1Infor, shop.line2Infor, shop.costText, shop.buyItemCoinBtn);
        Popup(shop.itemInfor);
        var skins = shop.skinShop.AddComponent<SkinShopController>();
        skins.weaponData = game.weaponData;
        Prefab<SkinItem>(skins.SkinItem);
        skins.scrollController = skins.content.gameObject.AddComponent<ScrollViewController>();
        shop.uiPlayer = Child("preview", shop.skinShop).AddComponent<GraphicInventory>();
        // Each buy button takes its cost text as a child, so Show prints the price nested under
        // the button.
        Move(shop.buySkinCoinBtn.gameObject, shop.skinCostTxt);
        Move(shop.buySkinGemBtn.gameObject, shop.skinGemCostTxt);
        Move(shop.skinShop, shop.skinNameText, shop.currentEquip, shop.btnEquip, shop.buySkinCoinBtn, shop.buySkinGemBtn);
        var items = shop.itemShop.AddComponent<ItemShopController>();
        items.itemData = game.itemData;
        items.type = ItemType.Weapon;
        items.scroll = items.content.gameObject.AddComponent<ScrollViewController>();
        // The store's pack and gem pages go under the shop's pack page, so they show only while it
        // is active.
        Move(shop.packShop, store.packPage.transform, store.gemPage.transform);
        Home(ui.shopPanel);

        var inventory = ui.homePanel.AddComponent<SkinIventoryController>();
        inventory.data = game.weaponData;
        // ItemPooler picks prefabs[(int)PoolType], so the order must follow the enum: ShopItem
        // gets the UIItem cell at 0, and InvenSkin gets the inventory skin cell at 1.
        pooler.prefabs = new[] { Prefab<UIItem>(items.item), Prefab<SkinItemInven>(inventory.prefab) };
        // The child names become the words a player taps, such as "tap shop".
        Button(ui.homePanel, "campaign", ui.ShowCampaignStage);
        Button(ui.homePanel, "survival", survival.PlayNewGame);
        Button(ui.homePanel, "boss", ui.ShowBossStage);
        Button(ui.homePanel, "shop", ui.ShowShop);
        Button(ui.homePanel, "packs", shop.ShowPackShop);
        Button(ui.homePanel, "gems", shop.ShowGemShop);

        var hud = ui.playPanel.AddComponent<OnPlayManager>();
        Wire(ref hud.onPlayUi, hud.gameObject);
        // The HUD and MultiTarget now share one background, so HideBG hides the same object the
        // HUD uses.
        Wire(ref hud.backGround, target.backGround);
        Move(hud.enemyHealth, hud.rightHealth);
        Move(hud.bossHealth, hud.bossHealthBar1, hud.bossHealthBar2);
        // Five boss bar colours, in order: red, orange, yellow, green and blue.
        hud.bossHealthColors = new List<Color>
        {
            new Color(1, 0, 0), new Color(1, 0.5f, 0), new Color(1, 1, 0), new Color(0, 1, 0), new Color(0, 0, 1),
        };

        campaign.campaignWinUI.AddComponent<OnCampaignWinUI>();
        campaign.campaignLoseUI.AddComponent<OnCampaignLoseUI>();
        survival.survivalLoseUI.AddComponent<OnSurvivalLose>();
        bossMode.bossWinUI.AddComponent<OnBossWin>();
        // Result screens, store pages, equip and buy buttons, the background and every panel
        // except home start hidden; the game switches them on when they are needed.
        foreach (var hidden in new[]
                 {
                     campaign.campaignWinUI, campaign.campaignLoseUI, survival.survivalLoseUI, bossMode.bossWinUI, target.backGround,
                     store.packPage, store.gemPage, shop.currentEquip.gameObject, shop.btnEquip.gameObject,
                     shop.buySkinCoinBtn.gameObject, shop.buySkinGemBtn.gameObject,
                     ui.campaignPanel, ui.bossPanel, ui.shopPanel, ui.playPanel,
                 })
        {
            hidden.SetActive(false);
        }
        // The root is switched on only after all the wiring is done, and the home page is shown
        // last.
        Root.SetActive(true);
        ui.ShowHomePage();
    }

    private static T Load<T>(string asset)
    {
        return JsonUtility.FromJson<T>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", asset + ".json")));
    }

    private static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// Each child is reparented in the order given, so siblings appear in that order and Tap counts
    /// them from the top in the same order.
    /// </summary>
    private static void Move(GameObject parent, params Component[] children)
    {
        foreach (var child in children)
        {
            child.transform.SetParent(parent.transform);
        }
    }

    /// <summary>The scene's own object takes the place of the placeholder made for the field.</summary>
    private static void Wire(ref GameObject field, GameObject sceneObject)
    {
        // The placeholder is hidden so it is no longer shown or tapped; through ref, the caller's
        // field then points to the scene object.
        field.SetActive(false);
        field = sceneObject;
    }

    /// <summary>The placeholder made for a prefab field becomes the prefab: kept out of the scene.</summary>
    private static GameObject Prefab<T>(GameObject placeholder) where T : Component
    {
        // The placeholder is renamed after its component and moved under the inactive holder, so
        // it never shows on the screen. It is returned so it can go straight into the pooler's
        // array.
        placeholder.name = typeof(T).Name;
        placeholder.transform.SetParent(prefabs.transform);
        placeholder.AddComponent<T>();
        return placeholder;
    }

    private static void Button(GameObject parent, string name, UnityAction onClick)
    {
        // The child's name is the name Tap searches for.
        Child(name, parent).AddComponent<Button>().onClick.AddListener(onClick);
    }

    private static void Home(GameObject panel)
    {
        // UIManager.ins is read when the button is clicked, not when it is made.
        Button(panel, "home", () => UIManager.ins.ShowHomePage());
    }

    /// <summary>A popup with a close button, shut until the game opens it.</summary>
    private static void Popup(GameObject popup)
    {
        // Closing only hides the popup; the game must switch it on again to show it.
        Button(popup, "close", () => popup.SetActive(false));
        popup.SetActive(false);
    }

    /// <summary>
    /// Walks the tree depth first, parent before children, with the root at depth 0. An inactive
    /// object is skipped together with everything under it, even children that are themselves
    /// active.
    /// </summary>
    private static IEnumerable<(GameObject obj, int depth)> Active(GameObject obj, int depth = 0)
    {
        if (!obj.activeSelf)
        {
            yield break;
        }
        yield return (obj, depth);
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            foreach (var child in Active(obj.transform.GetChild(i).gameObject, depth + 1))
            {
                yield return child;
            }
        }
    }

    /// <summary>Clicks the n-th active button of that name, counted from the top of the screen.</summary>
    public static void Tap(string name, int n = 1)
    {
        // n counts from 1 over active objects with that name that have a Button. If n is 0 or
        // larger than the number of matches, ElementAtOrDefault returns null and the error below
        // is thrown.
        var button = Active(Root).Where(a => a.obj.name == name).Select(a => a.obj.GetComponent<Button>())
            .Where(b => b != null).ElementAtOrDefault(n - 1);
        if (button == null)
        {
            throw new InvalidOperationException("No active button " + name + (n > 1 ? " " + n : "") + " on the screen.");
        }
        button.onClick.Invoke();
    }

    public static void Swipe(int panel)
    {
        // The first carousel in walk order is used, which is the highest one on the screen.
        var carousel = Active(Root).Select(a => a.obj.GetComponent<SimpleScrollSnap>()).FirstOrDefault(s => s != null);
        if (carousel == null)
        {
            throw new InvalidOperationException("No carousel on the screen.");
        }
        carousel.GoToPanel(panel);
    }

    /// <summary>What a fighter reports when its health changes: health out of 100.</summary>
    public static void Hit(CharacterType fighter, float health)
    {
        // Health is out of 100, so 40 means 40 percent. Every listener on OnUpdateHealth receives
        // it, GameController among them.
        EventDispatcher.Instance.PostEvent(EventID.OnUpdateHealth, new HealthInfor { type = fighter, curHealth = health, maxHealth = 100 });
    }

    public static void Wait(float seconds)
    {
        // The number of ticks is seconds / Frame rounded: 1 second gives 10 ticks, 0.04 gives
        // none, and a negative time gives none.
        for (int i = 0; i < Math.Round(seconds / Frame); i++)
        {
            MonoBehaviour.Tick(Frame);
        }
    }

    /// <summary>The active objects as an indented tree, with each text, sprite, fill, colour and button.</summary>
    public static string Show()
    {
        var screen = new StringBuilder();
        foreach (var (obj, depth) in Active(Root))
        {
            // Each object is on its own line, indented two spaces per depth.
            screen.Append(' ', depth * 2).Append(obj.name);
            var text = obj.GetComponent<Text>();
            if (text != null)
            {
                // Newlines in the text are written as \n, so every object stays on one line.
                screen.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
            }
            var image = obj.GetComponent<Image>();
            if (image?.sprite != null)
            {
                screen.Append(" (").Append(image.sprite.name).Append(')');
            }
            // Fill is printed only when it is not 1, and colour only when it is not white, with up
            // to two decimals: 0.333 prints as 0.33.
            if (image != null && image.fillAmount != 1f)
            {
                screen.Append($" fill {image.fillAmount:0.##}");
            }
            if (image != null && !image.color.Equals(Color.white))
            {
                screen.Append($" color({image.color.r:0.##}, {image.color.g:0.##}, {image.color.b:0.##})");
            }
            if (obj.GetComponent<Button>() != null)
            {
                screen.Append(" [button]");
            }
            screen.AppendLine();
        }
        return screen.ToString();
    }
}
