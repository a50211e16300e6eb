using System;
using UnityEngine;
using Xunit;

// Job 7: the vending machine sells drinks and flowers, a drink restores health for cash, a gift is
// answered with respect.
public class VendingTests : ShopTest
{
	// A vending row prefab: its slots Sprite0.. with the parts the row's Set looks up.
	GameObject Row<T>(int slots) where T : UIVTableItem
	{
		GameObject row = Node(typeof(T).Name, prefabs);
		row.AddComponent<T>();
		for (int i = 0; i < slots; i++)
		{
			GameObject slot = Button("Sprite" + i, row);
			slot.AddComponent<VMObjItem>();
			Node("Select", slot); Node("SpritebG", slot); Node("SpritebM", slot);
			Node<UILabel>("LabelName", slot); Node<UILabel>("LabelNum", slot);
		}
		return row;
	}

	// The in-play HUD as the play scene holds it, with its drink button.
	UIPlaying Hud()
	{
		GameObject go = new GameObject("UIPlaying");
		go.SetActive(false);
		UIPlaying hud = go.AddComponent<UIPlaying>();
		hud.interMid = hud.interLeft = hud.interRight = Node("Inter", go).transform;
		hud.dialogGame = Node<DialogGame>("Game", go);
		hud.dialogGame.ButtonArry = Nodes("Button", hud.dialogGame.gameObject, 19);
		GameObject drink = hud.dialogGame.ButtonArry[18];
		Node<UILabel>("Label", drink); Node("drink0", drink); Node("drink1", drink); Node("Sprite", drink);
		go.SetActive(true);
		return hud;
	}

	[Fact]
	public void DrinksAndFlowersAreBoughtADrinkIsPaidForAndAGiftEarnsRespect()
	{
		Shell();
		GotItems();
		DialogVendingMachine vm = Prefab<DialogVendingMachine>();
		vm.DrinksObj = Row<DrinksObjItem>(2);
		vm.FlowersObj = Row<FlowerObjItem>(7);
		vm.table = Node<UIVTable>("Table", vm.gameObject);
		vm.ButtonBuy = Button("Buy", vm.gameObject);
		vm.ButtonBuyBg = Node("BuyBg", vm.gameObject);
		vm.ButtonClose = Button("Close", vm.gameObject);
		vm.ButtonBg = Button("Bg", vm.gameObject);
		vm.labelMoney = Node<UILabel>("Money", vm.gameObject);
		shell.DialogVendingMachine = vm.gameObject;
		UIPlaying hud = Hud();

		hud.ButtonShop();
		DialogVendingMachine shop = Popup<DialogVendingMachine>();
		DrinksObjItem drinks = shop.table.GetComponentInChildren<DrinksObjItem>();
		Assert.Equal("Cola", drinks.spriteArry[0].transform.Find("LabelName").GetComponent<UILabel>().text);
		Assert.Equal("200", drinks.spriteArry[0].transform.Find("LabelNum").GetComponent<UILabel>().text);
		Assert.True(Time.timeScale < 0.001f);
		drinks.spriteArry[0].GetComponent<VMObjItem>().SelectAction();
		Assert.True(drinks.select[0].activeSelf);
		shop.BuyAction();
		Assert.Equal(new[] { 800, 10, 1 }, new[] { Data.moneyNum, Data.gemNum, Data.VMNum[0] });
		Assert.Equal("800", shop.labelMoney.text);
		Assert.Equal("X 1", hud.dialogGame.ButtonArry[18].transform.Find("Label").GetComponent<UILabel>().text);
		Assert.True(Popup<DialogGetInventory>().AllInventory.Imgs[GlobeData.WeaponNumLen].activeSelf);
		// The bouquet (flower 6, item 8) costs 20 gems: more than there are, so the gem store opens.
		Purchases();
		shop.table.GetComponentInChildren<FlowerObjItem>().spriteArry[6].GetComponent<VMObjItem>().SelectAction();
		shop.BuyAction();
		Assert.Equal(0, Data.VMNum[8]);
		Assert.Equal("GEMS", Popup<DialogPurchase>().labelName.text);
		shop.CloseAction();
		Assert.Equal(1f, Time.timeScale);

		DialogQuery q = Prefab<DialogQuery>();
		q.labelName = Node<UILabel>("Name", q.gameObject);
		q.labelDes = Node<UILabel>("Des", q.gameObject);
		shell.DialogQuery = q.gameObject;
		bool healed = false;
		shell.ShowDialogQuery(E_QuertyType.Drink, () => healed = true);
		DialogQuery drink = Popup<DialogQuery>();
		Assert.Equal("Do you want to recover all your HP with 250 cash?", drink.labelDes.text);
		drink.YesAction();
		Assert.True(healed);
		Assert.Equal(550, Data.moneyNum);
		Assert.Equal(1f, Time.timeScale);

		DialogGetGift gift = Prefab<DialogGetGift>();
		gift.labelLike = Node<UILabel>("Like", gift.gameObject);
		gift.labelRepect = Node<UILabel>("Respect", gift.gameObject);
		gift.bg = Nodes("Bg", gift.gameObject, 4);
		shell.DialogGetGift = gift.gameObject;
		shell.ShowDialogGetGift(30, 0, 50);
		DialogGetGift got = Popup<DialogGetGift>();
		Assert.Equal("+30", got.labelLike.text);
		Assert.Equal(GlobeData.GroupName[0] + " Respect +50", got.labelRepect.text);
		Assert.Equal(50, Data.RepuNum[0]);
		Assert.False(got.bg[1].activeSelf);
		Frames(2);
		Assert.Null(Popup<DialogGetGift>());
	}
}
