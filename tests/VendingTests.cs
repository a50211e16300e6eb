using System.Linq;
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

	// A player or schoolmate as its prefab holds it (its type set before Awake), with no mission running.
	static AgentHuman Agent(string name, E_EnemyType type, bool player)
	{
		AppManager.Instance.ModeManager.MainNum = AppManager.Instance.ModeManager.SideNum = -1;
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.AddComponent<CharacterController>();
		AgentHuman agent = go.AddComponent<AgentHuman>();
		agent.BlackBoard.EnemyType = type;
		if (player) go.AddComponent<ComponentPlayer>();
		go.SetActive(true);
		return agent;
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
		Assert.Equal("Cola", Label(drinks.spriteArry[0], "LabelName").text);
		Assert.Equal("200", Label(drinks.spriteArry[0], "LabelNum").text);
		Assert.True(Time.timeScale < 0.001f);
		drinks.spriteArry[0].GetComponent<VMObjItem>().SelectAction();
		shop.BuyAction();
		Assert.Equal(new[] { 800, 10, 1 }, new[] { Data.moneyNum, Data.gemNum, Data.VMNum[0] });
		Assert.Equal("800", shop.labelMoney.text);
		Assert.Equal("X 1", Label(hud.dialogGame.ButtonArry[18], "Label").text);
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
		shell.TutorialMenu = Node<TutorialMenu>("Tutorial", shell.gameObject);
		shell.TutorialMenu.hand = Nodes("Hand", shell.TutorialMenu.gameObject, 11);
		DialogQuery q = Prefab<DialogQuery>();
		q.labelName = Node<UILabel>("Name", q.gameObject);
		q.labelDes = Node<UILabel>("Des", q.gameObject);
		shell.DialogQuery = q.gameObject;
		AgentHuman me = Agent("Player", E_EnemyType.SmartBoy, true);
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
		DialogSendGift send = Prefab<DialogSendGift>();
		send.Gift = Nodes<VMObjItem>("Gift", send.gameObject, 7).Select(i => i.gameObject).ToArray();
		foreach (GameObject g in send.Gift) { Node<UILabel>("LabelNum", Node("info", g)); Node<UILabel>("Label", Node("Sprite", g.transform.Find("info").gameObject)); }
		send.buttonClose = Button("Close", send.gameObject);
		send.labelLikeNum = Node<UILabel>("Like", send.gameObject);
		send.spriteLikeNum = Node<UISprite>("LikeBar", send.gameObject);
		shell.DialogSendGift = send.gameObject;
		DialogGetGift gift = Prefab<DialogGetGift>();
		gift.labelLike = Node<UILabel>("Like", gift.gameObject);
		gift.labelRepect = Node<UILabel>("Respect", gift.gameObject);
		gift.bg = Nodes("Bg", gift.gameObject, 4);
		shell.DialogGetGift = gift.gameObject;
		AgentHuman nerd = Agent("Nerd", E_EnemyType.SmartGirl, false);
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
