using UnityEngine;
using Xunit;

// The vending machine sells drinks and flowers, a drink restores health for cash, a gift is
// answered with respect.
public class VendingTests : ShopTest
{
	// A vending row prefab: its slots Sprite0.. with the parts the row's Set looks up.
	static GameObject Row<T>(int slots) where T : UIVTableItem
	{
		GameObject row = Prefab<T>("Vending/" + typeof(T).Name).gameObject;
		for (int i = 0; i < slots; i++)
		{
			GameObject slot = Child<BoxCollider>(row, "Sprite" + i).gameObject;
			slot.AddComponent<VMObjItem>();
			Child(slot, "Select"); Child(slot, "SpritebG"); Child(slot, "SpritebM");
			Child<UILabel>(slot, "LabelName"); Child<UILabel>(slot, "LabelNum");
		}
		return row;
	}

	[Fact]
	public void DrinksAndFlowersAreBoughtADrinkIsPaidForAndAGiftEarnsRespect()
	{
		GotItems();
		DialogVendingMachine vm = Dialog<DialogVendingMachine>();
		vm.DrinksObj = Row<DrinksObjItem>(2);
		vm.FlowersObj = Row<FlowerObjItem>(7);
		string[] buttons = { "ButtonBuy", "ButtonClose", "ButtonBg" };
		foreach (string b in buttons) Child<BoxCollider>(vm.gameObject, b);
		Wire(vm, buttons);
		Wire(vm, "table", "ButtonBuyBg", "labelMoney");
		QueryDialog();
		Saved(0);
		StartGame();
		AgentHuman me = LoadSchool().Owner;
		Play(1);
		UIPlaying hud = MonoInstance<UIPlaying>.Instance;

		hud.ButtonShop();
		DialogVendingMachine shop = Popup<DialogVendingMachine>();
		DrinksObjItem drinks = shop.table.GetComponentInChildren<DrinksObjItem>();
		Assert.Equal("Cola", Label(drinks.spriteArry[0], "LabelName").text);
		Assert.Equal("200", Label(drinks.spriteArry[0], "LabelNum").text);
		Assert.True(Time.timeScale < 0.001f);
		drinks.spriteArry[0].GetComponent<VMObjItem>().SelectAction();
		shop.BuyAction();
		Assert.Equal(new[] { 800, 10, 1 }, new[] { Data.moneyNum, Data.gemNum, Data.VMNum[0] });
		Assert.Equal("800", shop.labelMoney.text);
		Assert.Equal("X 1", Label(hud.dialogGame.ButtonArry[(int)E_ButtonType.Drink], "Label").text);
		Assert.True(Popup<DialogGetInventory>().AllInventory.Imgs[GlobeData.WeaponNumLen].activeSelf);
		// The red flower (flower 0, item 2) for cash; the bouquet (item 8) costs 20 gems, more than
		// there are, so the gem store opens.
		FlowerObjItem flowers = shop.table.GetComponentInChildren<FlowerObjItem>();
		flowers.spriteArry[0].GetComponent<VMObjItem>().SelectAction();
		shop.BuyAction();
		Purchases();
		flowers.spriteArry[6].GetComponent<VMObjItem>().SelectAction();
		shop.BuyAction();
		Assert.Equal(new[] { 500, 1, 0 }, new[] { Data.moneyNum, Data.VMNum[2], Data.VMNum[8] });
		Assert.Equal("GEMS", Popup<DialogPurchase>().labelName.text);
		shop.CloseAction();
		Assert.Equal(1f, Time.timeScale);

		// Hurt, the player drinks the cola; hurt again with none left, a drink costs 250 cash.
		me.BlackBoard.Health = 10;
		Player.Instance.ActionDrink();
		Assert.Equal(0, Data.VMNum[0]);
		Assert.True(me.BlackBoard.Health > 10);
		me.BlackBoard.Health = 10;
		Player.Instance.ActionDrink();
		DialogQuery drink = Popup<DialogQuery>();
		Assert.Equal("Do you want to recover all your HP with 250 cash?", drink.labelDes.text);
		drink.YesAction();
		Assert.Equal(me.BlackBoard.RealMaxHealth, me.BlackBoard.Health);
		Assert.Equal(250, Data.moneyNum);
		Assert.Equal(1f, Time.timeScale);

		// The flower goes to a nerd in reach, who with charm 100 takes it: nerds like it by 30, and it
		// earns nerd respect.
		Data.CharmNum = 90;
		DialogSendGift send = Dialog<DialogSendGift>();
		Wire(send, "Gift:7", "labelLikeNum", "spriteLikeNum");
		foreach (GameObject g in send.Gift) { g.AddComponent<VMObjItem>(); Child<UILabel>(g, "info/LabelNum"); Child<UILabel>(g, "info/Sprite/Label"); }
		send.buttonClose = Child<BoxCollider>(send.gameObject, "Close").gameObject;
		Wire(Dialog<DialogGetGift>(), "labelLike", "labelRepect", "bg:4");
		EnemyPrefab<ComponentEnemyGirl>(E_EnemyType.SmartGirl);
		AgentHuman nerd = GameManager.Instance.SpawnEnemy(SpawnPoint(E_EnemyType.SmartGirl, me.Position + Vector3.forward, -Vector3.forward, 0)).GetComponent<AgentHuman>();
		nerd.BlackBoard.Like = 50;
		me.BlackBoard.Desires.MeleeTarget = nerd;
		Player.Instance.ActionGift();
		DialogSendGift gifts = Popup<DialogSendGift>();
		Assert.Equal("50/100", gifts.labelLikeNum.text);
		Assert.Equal("+ 30", Label(gifts.Gift[0], "info/Sprite/Label").text);
		gifts.Gift[0].GetComponent<VMObjItem>().SelectAction();
		Assert.Equal(new[] { 0, 30, 0, 50 }, new[] { Data.VMNum[2], me.BlackBoard.GiftLike, me.BlackBoard.GiftGroupType, me.BlackBoard.GiftGroupNum });
		Assert.Equal(1f, Time.timeScale);

		DialogGetGift got = Popup<DialogGetGift>();
		Assert.Equal("+30", got.labelLike.text);
		Assert.Equal(GlobeData.GroupName[0] + " Respect +50", got.labelRepect.text);
		Assert.Equal(50, Data.RepuNum[0]);
		Assert.False(got.bg[1].activeSelf);
		Assert.Equal(80, nerd.BlackBoard.Like);
	}
}
