/*
 * Tests for skins, covering the home inventory strip, lock state by campaign progress, the skin
 * info panel, and buying or equipping with coins and gems. Skin states are written to storage and
 * then read back through the rebuilt scene, SkinShopController cells and ShopManager labels. Some
 * tests build the scene again, or go home and back to the shop, so the cells show the new stored
 * progress.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SkinTests : GameTest
{
    private static SkinItemInven[] InventoryCells() => Cells<SkinItemInven>(UIManager.ins.homePanel.GetComponent<SkinIventoryController>().content);

    private static string[] Inventory() => InventoryCells().Select(c => c.icon.sprite.name).ToArray();

    /// <summary>
    /// Takes the shop content child at this position, which is the skin with that index.
    /// </summary>
    private static SkinItem Cell(int skin) => SkinShopController.ins.content.GetChild(skin).GetComponent<SkinItem>();

    [Fact]
    public void InventoryListsTheEquippedSkinFirstThenTheOwnedOnes()
    {
        var skins = Game.skinInfors;
        skins[0].state = EquipmentState.UnLock;
        skins[3].state = EquipmentState.UnLock;
        skins[2].state = EquipmentState.Equip;
        // Saves the edited states before Scene.Build, because the scene reads them when it is
        // built.
        Game.SetSkinInfor(skins);
        Game.SetSkinIndex(2);
        Scene.Build();
        Tap("shop");
        Tap("home");

        // The equipped skin comes first, then the unlocked ones; locked skins are left out.
        Assert.Equal(new[] { "Steel Blade", "Wooden Sword", "Flame Saber" }, Inventory());
        var cells = InventoryCells();
        // Only the equipped cell is cyan and shown slightly larger.
        Assert.Equal(Color.cyan, cells[0].backGround.color);
        Assert.Equal(Color.white, cells[1].backGround.color);
        Assert.Equal(1.1f, cells[0].icon.transform.localScale.x, 3);
    }

    [Fact]
    public void SkinUnlocksFromOneLevelAfterTheBestPassAndShowsItsCondition()
    {
        Tap("shop");
        Assert.True(Cell(1).lockIcon.gameObject.activeSelf);
        // With no campaign level passed, each skin shows the stage it needs, for example skin 4
        // needs "2 - 5".
        Assert.Equal("0 - 1 to unlock", Cell(1).conditionText.text);
        Assert.Equal("2 - 5 to unlock", Cell(4).conditionText.text);

        // Passing level 0 unlocks only skin 1, one level ahead. Leaving and reopening the shop
        // refreshes the cells.
        Game.SetMaxCampaignLevelPass(0);
        Tap("home");
        Tap("shop");
        Assert.False(Cell(1).lockIcon.gameObject.activeSelf);
        Assert.True(Cell(2).lockIcon.gameObject.activeSelf);
        // A locked cell still shows its icon at scale 1.1.
        Assert.Equal(1.1f, Cell(2).icon.transform.localScale.x, 3);
    }

    [Fact]
    public void SkinInfoShowsWhatCanBeDoneWithTheSkin()
    {
        Game.SetMaxCampaignLevelPass(4);
        Tap("shop");
        var shop = ShopManager.ins;
        Tap("btnShow", 1);
        Assert.Equal("Wooden Sword", shop.skinNameText.text);
        Assert.Equal("Current Equipment", shop.currentEquip.text);
        Assert.False(shop.buySkinCoinBtn.gameObject.activeSelf);

        Tap("btnShow", 3);
        Assert.Equal("Steel Blade", shop.uiPlayer.weapon.sprite.name);
        Assert.True(shop.buySkinCoinBtn.gameObject.activeSelf);
        // The gem price is the coin price divided by ten, truncated: 455 gives 45.
        Assert.Equal("455", shop.skinCostTxt.text);
        Assert.Equal("45", shop.skinGemCostTxt.text);

        Tap("btnShow", 4);
        Assert.Equal("Flame Saber", shop.skinNameText.text);
        // This skin is beyond the unlocked range, so both buy buttons are hidden.
        Assert.Equal("Can't Buy This Item", shop.currentEquip.text);
        Assert.False(shop.buySkinGemBtn.gameObject.activeSelf);
    }

    [Fact]
    public void BuyingWithCoinsEquipsTheSkinAndRefreshesTheInventory()
    {
        Game.SetMaxCampaignLevelPass(0);
        Game.SetCoin(104);
        Tap("shop");
        Tap("btnShow", 2);
        Tap("buySkinCoinBtn");
        // 104 coins is one short of the 105 price, so nothing is bought.
        Assert.Equal(104, Game.GetCoin());
        Assert.Equal(0, Game.GetSkinIndex());

        Game.SetCoin(110);
        Tap("buySkinCoinBtn");
        // 110 - 105 = 5, and the newly bought skin replaces skin 0 as the equipped one.
        Assert.Equal("5", UIManager.ins.coinText.text);
        Assert.Equal(new[] { EquipmentState.UnLock, EquipmentState.Equip }, Game.skinInfors.Take(2).Select(s => s.state));
        Assert.Equal("Current Equipment", ShopManager.ins.currentEquip.text);
        Assert.Equal(new[] { "Iron Sword", "Wooden Sword" }, Inventory());
    }

    [Fact]
    public void BuyingWithGemsCostsATenthOfThePriceTruncated()
    {
        Game.SetMaxCampaignLevelPass(4);
        Game.SetGem(50);
        Tap("shop");
        Tap("btnShow", 3);
        Tap("buySkinGemBtn");
        // 50 gems minus the 45 gem price of the skin costing 455 coins leaves 5.
        Assert.Equal(5, Game.GetGem());
        Assert.Equal("5", UIManager.ins.gemText.text);
        Assert.Equal(2, Game.GetSkinIndex());
    }

    [Fact]
    public void EquipOnAnOwnedSkinSwapsItForFree()
    {
        var skins = Game.skinInfors;
        skins[1].state = EquipmentState.UnLock;
        Game.SetSkinInfor(skins);
        Game.SetMaxCampaignLevelPass(0);
        Tap("shop");
        Tap("btnShow", 2);
        Assert.True(ShopManager.ins.btnEquip.gameObject.activeSelf);
        // Equipping an already unlocked skin costs nothing, and the old skin is set back to
        // unlocked.
        Tap("btnEquip");
        Assert.Equal(0, Game.GetCoin());
        Assert.Equal(1, Game.GetSkinIndex());
        Assert.Equal(EquipmentState.UnLock, Game.skinInfors[0].state);
        Assert.Equal("Current Equipment", ShopManager.ins.currentEquip.text);
        Assert.Equal(new[] { "Iron Sword", "Wooden Sword" }, Inventory());
    }
}
