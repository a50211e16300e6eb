using System.Linq;
using UnityEngine;
using Xunit;

// Job 6: buy, equip and upgrade bats, slings, gloves and hats; equip a drink.
public class InventoryTests : ShopTest
{
	InventoryMenu inv;

	// The inventory and items screens with the upgrade, upgrade-done and got-item popups.
	void Build()
	{
		inv = Inventory();
		var items = Menu<InventoryItemMenu>();
		items.Item = Nodes<VMObjItem>("Item", items.gameObject, 9).Select(i => i.gameObject).ToArray();
		foreach (GameObject item in items.Item) { Node<UILabel>("LabelName", item); Node<UILabel>("LabelNum", item); }
		items.Bg = Node("Bg", items.gameObject);
		items.select = Node("Select", items.gameObject);
		items.InfoObj = Node("Info", items.gameObject);
		items.ButtonEquip = Node("Equip", items.gameObject);
		Node<UILabel>("Label", items.ButtonEquip);
		items.labelName = Node<UILabel>("Name", items.gameObject);
		items.labelInfo = Node<UILabel>("Des", items.gameObject);

		Shell(inv, items);
		shell.InventoryMenu = inv;
		shell.InventoryItemMenu = items;

		DialogUpgrade up = Prefab<DialogUpgrade>();
		up.Img = Nodes("Img", Node("Imgs", up.gameObject), 22);
		up.StarRoot = Node("StarRoot", Node("Stars", up.gameObject));
		foreach (string row in new[] { "No", "Yes" }) Nodes("Star", Node(row, up.StarRoot), 6);
		up.spriteProp = Nodes<UISprite>("Prop", Node("Props", up.gameObject), 3);
		foreach (UISprite p in up.spriteProp) { Node<UISprite>("Add", p.gameObject); Node<UILabel>("Label", p.gameObject); }
		up.spriteM = Node("M", up.gameObject);
		up.spriteG = Node("G", up.gameObject);
		up.labelNum = Node<UILabel>("Price", up.gameObject);
		shell.DialogUpgrade = up.gameObject;
		shell.DialogUpgradeDone = Prefab<DialogUpgradeDone>().gameObject;
		GotItems();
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
}
