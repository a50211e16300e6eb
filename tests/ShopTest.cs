using System.Linq;
using UnityEngine;

// The popups and menus of the first scene that the shop, store and collection tests share: the
// currency store, the got-item popup and the inventory screen.
public abstract class ShopTest : SchoolTest
{
	protected static GameData Data { get { return AppManager.Instance.StoreManager.gameData; } }
	protected static ShellManager shell { get { return ShellManager.Instance; } }
	protected static TopMenu top { get { return (TopMenu)shell.TopMenu; } }

	// The currency store popup: six packs with their buy buttons (with colliders, which the popup
	// refreshes as it comes in), and the ad offers.
	protected static void Purchases()
	{
		DialogPurchase p = Dialog<DialogPurchase>();
		Wire(p.gameObject.AddComponent<UIAds>(), "AdsGem", "AdsMoney", "UnAdsGem", "UnAdsMoney");
		Wire(p, "labelName", "labelNum:6", "labelPrice:6", "spriteGem:6", "spriteMoney:6", "buttonBuy:6", "buttonClose");
		foreach (GameObject b in p.buttonBuy.Append(p.buttonClose)) b.AddComponent<BoxCollider>();
		foreach (GameObject b in p.buttonBuy) b.AddComponent<MoneyItem>();
	}

	// A popup's item images, one shown at a time.
	protected static AllInventory Images(UIDialog popup, int count)
	{
		AllInventory all = popup.gameObject.AddComponent<AllInventory>();
		Wire(all, "Imgs:" + count);
		return all;
	}

	// The got-item popup, with an image for each shop and vending item.
	protected static void GotItems()
	{
		DialogGetInventory got = Dialog<DialogGetInventory>();
		got.AllInventory = Images(got, 31);
	}

	protected static UILabel Label(GameObject go, string path)
	{
		return go.transform.Find(path).GetComponent<UILabel>();
	}

	// The inventory screen: six slots with their info, the two buttons, stars and stat bars.
	protected static InventoryMenu Inventory()
	{
		InventoryMenu inv = Menu<InventoryMenu>();
		GameObject g = inv.gameObject;
		Wire(inv, "bg", "LeftImgArry:22", "RightImgArry:22", "RightBg:6", "RightInfo:6", "LockObj", "Select", "LabelName", "labelDes",
			"labelDesHat", "spritePro:3", "Button:2", "StarYes:3", "StarNo:3");
		foreach (GameObject slot in inv.RightBg) slot.AddComponent<InventoryItem>();
		foreach (GameObject info in inv.RightInfo)
		{
			Child<UILabel>(info, "LabelNum"); Child<UILabel>(info, "LabelInfo"); Child(info, "SpriteM"); Child(info, "SpriteG");
		}
		Child<UILabel>(inv.LockObj, "Label");
		inv.labelProName = Children(Child(g, "Pro"), "ProName", 3).Select(n => n.AddComponent<UILabel>()).ToArray();
		foreach (UISprite bar in inv.spritePro) { Child<UISprite>(bar.gameObject, "Reduce"); Child<UISprite>(bar.gameObject, "Add"); }
		foreach (GameObject b in inv.Button)
		{
			Child<UILabel>(b, "LabelNum"); Child(b, "LabelBg"); Child(b, "SpriteG"); Child(b, "SpriteM");
		}
		Child<UILabel>(inv.Button[1], "LabelInfo");
		return inv;
	}
}
