/*
 * Tests for the shop panel, each driving the UI through tapped button names and then reading state
 * from the ShopManager and ItemShopController singletons and the stored game data. The shop opens
 * on the skin tab, and each equipment tab filters and orders the item list and raises its own tab
 * button. The item info panel shows cost and stat lines that depend on the item type. Purchases
 * take coins only when the balance covers the cost. The packs and gems buttons open store pages
 * without charging anything.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// Checks all six tab buttons: the raised tab sits at y -185 with scale 1, and every other tab
    /// sits at y -170 with scale 0.8, compared to three decimal places.
    /// </summary>
    private static void AssertRaised(Button raised)
    {
        var shop = ShopManager.ins;
        foreach (var tab in new[] { shop.showSkinBtn, shop.showWeaponbtn, shop.showRingBtn, shop.showHelmetbtn, shop.showArmorBtn, shop.showBootBtn })
        {
            var rect = tab.GetComponent<RectTransform>();
            Assert.Equal(tab == raised ? -185f : -170f, rect.anchoredPosition.y);
            Assert.Equal(tab == raised ? 1f : 0.8f, rect.localScale.x, 3);
        }
    }

    private static UIItem[] ItemCells() => Cells<UIItem>(ShopManager.ins.itemShop.GetComponent<ItemShopController>().content);

    [Fact]
    public void ShopOpensOnTheSkinTab()
    {
        Tap("shop");
        Assert.True(ShopManager.ins.skinShop.activeSelf);
        Assert.False(ShopManager.ins.itemShop.activeSelf);
        Assert.Equal(ShopManager.ins.skinIcon, ShopManager.ins.titleIcon.sprite);
        AssertRaised(ShopManager.ins.showSkinBtn);
    }

    [Fact]
    public void EachItemTabListsOnlyItsTypeLowestStarFirst()
    {
        // Turns the second item into a ring so the ring tab has more than one entry, which makes
        // the star ordering check meaningful.
        Game.itemData.data[1].type = ItemType.Ring;
        Tap("shop");
        var shop = ShopManager.ins;
        var scroll = shop.itemShop.GetComponent<ItemShopController>().scroll;
        var tabs = new[]
        {
            ("showRingBtn", ItemType.Ring, shop.showRingBtn, shop.ringIcon), ("showWeaponbtn", ItemType.Weapon, shop.showWeaponbtn, shop.weaponIcon),
            ("showHelmetbtn", ItemType.Helmet, shop.showHelmetbtn, shop.helmetIcon), ("showArmorBtn", ItemType.Armor, shop.showArmorBtn, shop.armorIcon),
            ("showBootBtn", ItemType.Boot, shop.showBootBtn, shop.bootIcon),
        };
        foreach (var (name, type, button, icon) in tabs)
        {
            Tap(name);
            AssertRaised(button);
            Assert.Equal(icon, shop.titleIcon.sprite);
            // The query is lazy, so it runs again for the Count below; the list should hold only
            // this tab's type, in ascending star order.
            var expected = Game.itemData.data.Where(i => i.type == type).OrderBy(i => i.star).Select(i => i.itemName);
            Assert.Equal(expected, ItemCells().Select(c => c.itemName.text));
            // The scroll content must be exactly as wide as its cells, for example 2 items give
            // twice cellWidth.
            Assert.Equal(expected.Count() * scroll.cellWidth, scroll.GetComponent<RectTransform>().sizeDelta.x);
        }
    }

    [Fact]
    public void ItemInfoShowsCostAndTheLinesOfItsType()
    {
        Tap("shop");
        Tap("showRingBtn");
        Tap("btnItem");
        var shop = ShopManager.ins;
        Assert.Equal("Bronze Ring", shop.itemName.text);
        Assert.Equal("box0", shop.boxItem.sprite.name);
        Assert.Equal("50", shop.costText.text);
        Assert.Equal("Crit:\t5/ Max:\t50", shop.line1Infor.text);
        Assert.Equal("Crit Dmg:\t5/ Max:\t50", shop.line2Infor.text);
        // The ring icon is shown at scale 1.5, while the weapon checked below is back at scale 1.
        Assert.Equal(1.5f, shop.itemIcon.transform.localScale.x);

        Tap("close");
        Tap("showWeaponbtn");
        Tap("btnItem", 2);
        Assert.Equal("Atk:\t10/ Max:\t100", shop.line1Infor.text);
        // A weapon has a single stat, so the second info line is hidden.
        Assert.False(shop.line2Infor.gameObject.activeSelf);
        Assert.Equal(1f, shop.itemIcon.transform.localScale.x);
        Tap("close");
        Tap("showBootBtn");
        Tap("btnItem");
        Assert.StartsWith("Health:\t", shop.line1Infor.text);
    }

    [Fact]
    public void BuyingEquipsTheFirstItemOfATypeAndOnlyUnlocksTheNext()
    {
        Game.SetCoin(40);
        Tap("shop");
        Tap("showRingBtn");
        Tap("btnItem");
        Tap("buyItemCoinBtn");
        // 40 coins is below the 50 cost, so the tap changes neither the coins nor the owned items.
        Assert.Equal(40, Game.GetCoin());
        Assert.Empty(Game.itemInfors);

        Game.SetCoin(400);
        Tap("buyItemCoinBtn");
        // 400 - 50 leaves 350, and the coin label updates at once.
        Assert.Equal("350", UIManager.ins.coinText.text);
        Tap("close");
        Tap("btnItem", 2);
        Tap("buyItemCoinBtn");
        // A balance of 350 ending at 50 means this second ring cost 300.
        Assert.Equal(50, Game.GetCoin());
        var items = Game.itemInfors;
        // The first ring bought of a type is equipped and any later one is only unlocked, so the
        // equipped ring index stays 0.
        Assert.Equal(new[] { (0, 0, EquipmentState.Equip), (1, 3, EquipmentState.UnLock) }, items.Select(i => (i.id, i.index, i.state)));
        Assert.Equal(0, Game.GetRingIndex());
        Assert.Equal(1, Game.GetMaxID());
    }

    [Fact]
    public void PacksAndGemsOpenTheStoresPagesWhereNothingIsSold()
    {
        Tap("packs");
        var shop = ShopManager.ins;
        Assert.True(UIManager.ins.shopPanel.activeSelf);
        Assert.False(shop.normalShop.activeSelf);
        Assert.True(IAPManager.ins.packPage.activeInHierarchy);
        Assert.False(IAPManager.ins.gemPage.activeSelf);

        Tap("home");
        Tap("gems");
        Assert.True(IAPManager.ins.gemPage.activeInHierarchy);
        Assert.False(IAPManager.ins.packPage.activeSelf);
        // Opening the pages must leave the gem balance at 0.
        Assert.Equal(0, Game.GetGem());
    }
}
