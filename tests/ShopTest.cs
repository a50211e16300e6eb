using System.Linq;
using UnityEngine;

// Builds what the first scene and the popup prefabs hold for the shop, store and collection tests:
// the ShellManager object with its top bar, popups root and sounds, and prefabs kept inactive as assets.
public abstract class ShopTest : GameTest
{
	protected ShellManager shell;
	protected TopMenu top;
	protected GameObject prefabs;

	protected static GameData Data { get { return AppManager.Instance.StoreManager.gameData; } }

	protected static GameObject Node(string name, GameObject parent)
	{
		return Obj(name, parent == null ? null : parent.transform);
	}

	protected static T Node<T>(string name, GameObject parent) where T : Component
	{
		return Node(name, parent).AddComponent<T>();
	}

	protected static T[] Nodes<T>(string name, GameObject parent, int count) where T : Component
	{
		return Enumerable.Range(0, count).Select(i => Node<T>(name + i, parent)).ToArray();
	}

	protected static GameObject[] Nodes(string name, GameObject parent, int count)
	{
		return Enumerable.Range(0, count).Select(i => Node(name + i, parent)).ToArray();
	}

	// The first scene's object, wired while inactive and then activated so ShellManager.Awake runs; the
	// menus given join AllMenu. One frame later the saved scene has loaded.
	protected void Shell(params ShellMenu[] menus)
	{
		GameObject root = new GameObject("ShellManager");
		root.SetActive(false);
		shell = root.AddComponent<ShellManager>();
		shell.popupsRoot = Node("Popups", root).transform;
		top = Node<TopMenu>("TopMenu", root);
		top.money = Node<UILabel>("Money", top.gameObject);
		top.gem = Node<UILabel>("Gem", top.gameObject);
		top.backButton = Nodes("Back", top.gameObject, 2);
		shell.TopMenu = top;
		shell.AllMenu = new ShellMenu[] { top }.Concat(menus).ToArray();
		foreach (ShellMenu m in menus) m.transform.parent = root.transform;
		AudioManager audio = Node<AudioManager>("Audio", root);
		audio.audioSources = Enumerable.Range(0, 30).Select(i => audio.gameObject.AddComponent<AudioSource>()).ToArray();
		audio.laughMan = new[] { audio.audioSources[0] };
		prefabs = Node("Prefabs", root);
		prefabs.SetActive(false);
		root.SetActive(true);
		Frames(1);
	}

	// A menu object as the scene holds it, wired before Shell() initialises it.
	protected static T Menu<T>() where T : ShellMenu
	{
		T menu = new GameObject(typeof(T).Name).AddComponent<T>();
		menu.mainController = menu.gameObject.AddComponent<ControlStateController>();
		return menu;
	}

	// A popup prefab: the dialog with its ControlStateController, kept among the inactive assets.
	protected T Prefab<T>() where T : UIDialog
	{
		GameObject go = Node(typeof(T).Name, prefabs);
		T dialog = go.AddComponent<T>();
		dialog.controller = go.AddComponent<ControlStateController>();
		return dialog;
	}

	// The popup of that type now open under the popups root.
	protected T Popup<T>() where T : UIDialog
	{
		return shell.popupsRoot.GetComponentsInChildren<T>().LastOrDefault();
	}

	// A button of a popup: an object with a collider, so the popup can refresh it after bringing in.
	protected static GameObject Button(string name, GameObject parent)
	{
		GameObject go = Node(name, parent);
		go.AddComponent<BoxCollider>();
		return go;
	}

	// The currency store popup: six packs with their buy buttons, and the ad offers.
	protected void Purchases()
	{
		DialogPurchase p = Prefab<DialogPurchase>();
		UIAds ads = p.gameObject.AddComponent<UIAds>();
		GameObject[] a = Nodes("Ads", p.gameObject, 4);
		ads.AdsGem = a[0]; ads.AdsMoney = a[1]; ads.UnAdsGem = a[2]; ads.UnAdsMoney = a[3];
		p.labelName = Node<UILabel>("Name", p.gameObject);
		p.labelNum = Nodes<UILabel>("Num", p.gameObject, 6);
		p.labelPrice = Nodes<UILabel>("Price", p.gameObject, 6);
		p.spriteGem = Nodes("Gem", p.gameObject, 6);
		p.spriteMoney = Nodes("Money", p.gameObject, 6);
		p.buttonBuy = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			p.buttonBuy[i] = Button("Buy" + i, p.gameObject);
			p.buttonBuy[i].AddComponent<MoneyItem>();
		}
		p.buttonClose = Button("Close", p.gameObject);
		shell.DialogPurchase = p.gameObject;
	}

	// A popup's item images, one shown at a time.
	protected static AllInventory Images(UIDialog popup, int count)
	{
		AllInventory all = popup.gameObject.AddComponent<AllInventory>();
		all.Imgs = Nodes("Img", popup.gameObject, count);
		return all;
	}

	// The got-item popup, with an image for each shop and vending item.
	protected void GotItems()
	{
		DialogGetInventory got = Prefab<DialogGetInventory>();
		got.AllInventory = Images(got, 31);
		shell.DialogGetInventory = got.gameObject;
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
		inv.bg = Node("Bg", g);
		inv.LeftImgArry = Nodes("Left", g, 22);
		inv.RightImgArry = Nodes("Right", g, 22);
		inv.RightBg = Nodes<InventoryItem>("Slot", g, 6).Select(s => s.gameObject).ToArray();
		inv.RightInfo = Nodes("Info", g, 6);
		foreach (GameObject info in inv.RightInfo)
		{
			Node<UILabel>("LabelNum", info); Node<UILabel>("LabelInfo", info); Node("SpriteM", info); Node("SpriteG", info);
		}
		inv.LockObj = Node("Lock", g);
		Node<UILabel>("Label", inv.LockObj);
		inv.Select = Node("Select", g);
		inv.LabelName = Node<UILabel>("Name", g);
		inv.labelDes = Node<UILabel>("Des", g);
		inv.labelDesHat = Node<UILabel>("DesHat", g);
		inv.labelProName = Nodes<UILabel>("ProName", Node("Pro", g), 3);
		inv.spritePro = Nodes<UISprite>("Bar", g, 3);
		foreach (UISprite bar in inv.spritePro) { Node<UISprite>("Reduce", bar.gameObject); Node<UISprite>("Add", bar.gameObject); }
		inv.Button = Nodes("Button", g, 2);
		foreach (GameObject b in inv.Button)
		{
			Node<UILabel>("LabelNum", b); Node("LabelBg", b); Node("SpriteG", b); Node("SpriteM", b);
		}
		Node<UILabel>("LabelInfo", inv.Button[1]);
		inv.StarYes = Nodes("Yes", g, 3);
		inv.StarNo = Nodes("No", g, 3);
		return inv;
	}
}
