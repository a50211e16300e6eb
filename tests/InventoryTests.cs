using System.Linq;
using UnityEngine;
using Xunit;

// Buy, equip and upgrade bats, slings, gloves and hats; equip a drink.
public class InventoryTests : ShopTest
{
	InventoryMenu inv;

	// The inventory and items screens with the upgrade, upgrade-done and got-item popups.
	void Build()
	{
		inv = Inventory();
		var items = Menu<InventoryItemMenu>();
		Wire(items, "Item:9", "Bg", "select", "InfoObj", "ButtonEquip", "labelName", "labelInfo");
		foreach (GameObject item in items.Item) { item.AddComponent<VMObjItem>(); Child<UILabel>(item, "LabelName"); Child<UILabel>(item, "LabelNum"); }
		Child<UILabel>(items.ButtonEquip, "Label");

		DialogUpgrade up = Dialog<DialogUpgrade>();
		up.Img = Children(Child(up.gameObject, "Imgs"), "Img", 22);
		up.StarRoot = Child(up.gameObject, "Stars/StarRoot");
		foreach (string row in new[] { "No", "Yes" }) Children(Child(up.StarRoot, row), "Star", 6);
		up.spriteProp = Children(Child(up.gameObject, "Props"), "Prop", 3).Select(p => p.AddComponent<UISprite>()).ToArray();
		foreach (UISprite p in up.spriteProp) { Child<UISprite>(p.gameObject, "Add"); Child<UILabel>(p.gameObject, "Label"); }
		Wire(up, "spriteM", "spriteG", "labelNum");
		Dialog<DialogUpgradeDone>();
		GotItems();

		StartGame(inv, items);
		shell.InventoryMenu = inv;
		shell.InventoryItemMenu = items;
		Frames(1);
	}

	[Fact]
	public void HatIsBoughtEquippedAndUpgradedAndADrinkEquipped()
	{
		Data.moneyNum = 1500;
		Build();
		shell.InventoryPressed();
		Assert.Equal(E_InventoryType.HAT, inv.Type);
		Assert.Equal("Baseball Cap", inv.LabelName.text);
		Assert.Equal("800", Label(inv.RightInfo[0], "LabelNum").text);

		Frames(1, 1f);
		inv.RightButtonClick();
		Assert.True(Data.WeaponFlag[GlobeData.HatStartNum]);
		Assert.Equal(0, Data.HatNum);
		Assert.Equal("700", top.money.text);
		DialogGetInventory got = Popup<DialogGetInventory>();
		Assert.True(got.AllInventory.Imgs[GlobeData.HatStartNum].activeSelf);
		Assert.False(got.AllInventory.Imgs[0].activeSelf);
		Assert.Equal("[76EE00]EQIUPED[-]", Label(inv.RightInfo[0], "LabelInfo").text);
		Assert.Equal("500", Label(inv.Button[0], "LabelNum").text);

		Frames(1, 1f);
		inv.LeftButtonClick();
		DialogUpgrade up = Popup<DialogUpgrade>();
		Assert.Equal("500", up.labelNum.text);
		Frames(1, 1f);
		up.BuyAction();
		Assert.Equal(1, Data.WeaponLevel[GlobeData.HatStartNum]);
		Assert.Equal("200", top.money.text);
		Assert.NotNull(Popup<DialogUpgradeDone>());
		Assert.True(inv.StarYes[0].activeSelf);
		Assert.False(inv.StarYes[1].activeSelf);
		Assert.Equal("All properties +2.", inv.labelDesHat.text);

		// Wearing the hat again takes it off.
		Frames(1, 1f);
		inv.RightButtonClick();
		Assert.Equal(-1, Data.HatNum);

		Frames(1, 1f);
		shell.InventoryItemPressed();
		var items = (InventoryItemMenu)shell.InventoryItemMenu;
		Assert.Equal("X 0", Label(items.Item[1], "LabelNum").text);
		items.Item[1].GetComponent<VMObjItem>().SelectAction();
		Assert.Equal("Energy Drink", items.labelName.text);
		Assert.Equal("EQUIP", Label(items.ButtonEquip, "Label").text);
		items.DrinkEquip();
		Assert.Equal("EQUIPED", Label(items.ButtonEquip, "Label").text);
		Restart();
		Assert.Equal(1, Data.DrinkNum);
		Assert.Equal(1, Data.WeaponLevel[GlobeData.HatStartNum]);
	}

	// Rule: an upgrade costs the next level's price in that level's currency, and stops at the top
	// level; short of the currency, the level stays, the upgrade popup is told to close and that store opens.
	[Theory]
	[InlineData(11, 1, 1000, 0, 2, 0, 0, null)]
	[InlineData(11, 2, 5000, 0, 2, 5000, 0, null)]
	[InlineData(11, 1, 999, 0, 1, 999, 0, "CASH")]
	[InlineData(3, 0, 1000, 40, 1, 1000, 0, null)]
	[InlineData(3, 0, 1000, 39, 0, 1000, 39, "GEMS")]
	public void AnUpgradeCostsTheNextLevelUpToTheTop(int id, int level, int money, int gems, int levelAfter, int moneyLeft, int gemsLeft, string store)
	{
		Purchases();
		StartGame();
		Frames(1);
		Data.WeaponFlag[id] = true;
		Data.WeaponLevel[id] = level;
		Data.moneyNum = money;
		Data.gemNum = gems;
		bool refused = false;
		AppManager.Instance.UpgradeInventory(id, () => { }, () => refused = true);
		Assert.Equal(new[] { levelAfter, moneyLeft, gemsLeft }, new[] { Data.WeaponLevel[id], Data.moneyNum, Data.gemNum });
		Assert.Equal(store != null, refused);
		Assert.Equal(store, Popup<DialogPurchase>()?.labelName.text);
	}

	// Rule: locked bat and sling tabs stay shut, locked gloves open the hats instead, and an unowned
	// first weapon cannot be selected; at the top level the upgrade button is gone.
	[Fact]
	public void LockedTabsStayShutAndAnUnownedFirstWeaponCannotBeSelected()
	{
		Build();
		shell.InventoryBatPressed();
		Frames(1, 1f);
		shell.InventorySlingPressed();
		Assert.Null(shell.activeMenu);
		Frames(1, 1f);
		shell.InventoryPressed();
		Frames(1, 1f);
		shell.InventoryBoxingPressed();
		Assert.Equal(E_InventoryType.HAT, inv.Type);

		Data.LockBat = false;
		Data.TutorialBat = true;
		Data.WeaponFlag[GlobeData.BatStartNum + 1] = true;
		Data.WeaponLevel[GlobeData.BatStartNum + 1] = 3;
		Frames(1, 1f);
		shell.InventoryBatPressed();
		inv.RightBg[1].GetComponent<InventoryItem>().SelectAction();
		inv.RightBg[0].GetComponent<InventoryItem>().SelectAction();
		Assert.Equal("Aluminium Bat", inv.LabelName.text);
		Assert.False(inv.Button[0].activeSelf);
		Assert.True(inv.StarYes[2].activeSelf);
	}
}
