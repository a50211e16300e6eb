using UnityEngine;
using Xunit;

// The currency store lists its packs with prices, billing answers unpaid until a purchase is
// paid, and the sale and bundle offers.
public class StoreTests : ShopTest
{
	[Fact]
	public void GemPacksAreListedAndOnlyAPaidPurchaseCredits()
	{
		var menu = Menu<StorePurchaseMenu>();
		menu.Type = ECurrencyType.HARD;
		Wire(menu, "labelNum:6", "moneyItem:6");
		var bundle = Menu<StoreBundleMenu>();
		Wire(bundle, "bg");
		Purchases();
		StartGame(menu, bundle);
		Frames(1);
		Assert.Equal("1500", menu.labelNum[5].text);
		Assert.Equal(11, menu.moneyItem[5].id);
		shell.SetActiveMenu(bundle);
		Assert.True(bundle.bg.activeSelf);

		top.AddGemAction();
		DialogPurchase store = Popup<DialogPurchase>();
		Assert.Equal("GEMS", store.labelName.text);
		Assert.Equal("55", store.labelNum[1].text);
		Assert.Equal("$4.99", store.labelPrice[1].text);
		MoneyItem pack = store.buttonBuy[1].GetComponent<MoneyItem>();
		Assert.Equal(7, pack.id);

		pack.BuyAction();
		Assert.Equal(10, Data.gemNum);
		Frames(10);
		Platform.SetPaid(7);
		pack.BuyAction();
		Assert.Equal(65, Data.gemNum);
		Assert.Equal("65", top.gem.text);
		Assert.Equal(1000, Data.moneyNum);

		// The daily pack (sale offer 3, billing id 15): unpaid it stays open, paid it grants and closes.
		DialogSale sale = Dialog<DialogSale>();
		sale.buttonBuy = Child<BoxCollider>(sale.gameObject, "Buy").gameObject;
		sale.buttonClose = Child<BoxCollider>(sale.gameObject, "Close").gameObject;
		shell.DialogSale = new[] { null, null, null, sale.gameObject };
		Child<MainMenu>(shell.gameObject, "MainMenu").ShowDailyPack();
		DialogSale offer = Popup<DialogSale>();
		offer.BuyAction();
		Assert.Equal(0, Data.VMNum[8]);
		Platform.SetPaid(15);
		offer.BuyAction();
		Frames(1);
		Assert.Null(Popup<DialogSale>());
		Assert.Equal(new[] { 4000, 95, 1, 1 }, new[] { Data.moneyNum, Data.gemNum, Data.VMNum[8], Data.SaleData.DailyNum });
		Assert.Equal("4000", top.money.text);
	}

	// Rule: an item is charged in its own currency; short of it, nothing is charged and that
	// currency's store opens. A paid cash pack (ids 0-5) credits cash, as gem packs credit gems.
	[Theory]
	[InlineData(11, 800, 10, 0, 10, true, null)]
	[InlineData(3, 1000, 50, 1000, 0, true, null)]
	[InlineData(11, 799, 10, 799, 10, false, "CASH")]
	[InlineData(3, 1000, 49, 1000, 49, false, "GEMS")]
	public void AnItemCostsItsOwnCurrencyAndAPackCreditsItsOwn(int id, int money, int gems, int moneyLeft, int gemsLeft, bool owned, string store)
	{
		Purchases();
		StartGame();
		Frames(1);
		Data.moneyNum = money;
		Data.gemNum = gems;
		AppManager.Instance.BuyInventory(id, () => { });
		Assert.Equal(new[] { moneyLeft, gemsLeft }, new[] { Data.moneyNum, Data.gemNum });
		Assert.Equal(owned, Data.WeaponFlag[id]);
		Assert.Equal(store, Popup<DialogPurchase>()?.labelName.text);
		if (store != "CASH") return;
		MoneyItem pack = Popup<DialogPurchase>().buttonBuy[0].GetComponent<MoneyItem>();
		Platform.SetPaid(pack.id);
		Frames(1, 1f);
		pack.BuyAction();
		Assert.Equal(new[] { money + 1000, gems }, new[] { Data.moneyNum, Data.gemNum });
	}
}
