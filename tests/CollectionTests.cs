using System.Linq;
using UnityEngine;
using Xunit;

// Weapon pieces are counted, their rewards claimed and the weapon unlocked; death boxes show
// their loot. Rules: piece rewards by count; in the open world, the unlock lays the pieces not found.
public class CollectionTests : ShopTest
{
	InventoryMenu inv;

	void Build()
	{
		inv = Inventory();
		GotItems();
		DialogCollect c = Dialog<DialogCollect>();
		Wire(c, "labelTitle", "labelInfo0", "labelInfo1", "labelNum", "labelPrice", "spriteProgress", "labelClam:3", "lockObj:3", "imgObj:3",
			"Light:3", "ButtonArry:2");
		foreach (GameObject b in c.ButtonArry) b.AddComponent<BoxCollider>();
		StartGame(inv).InventoryMenu = inv;
		Frames(1);
	}

	static void Pieces(int type, int count)
	{
		for (int i = 0; i < count; i++) Data.WeaponCollect[type][i] = true;
	}

	[Fact]
	public void TwentyPiecesPayTheirRewardsOnceAndUnlockTheWeapon()
	{
		Data.LockBat = false;
		Data.TutorialBat = true;
		Data.WeaponFlag[GlobeData.BatStartNum] = true;
		Data.BatNum = 0;
		Pieces(1, 19);
		Build();
		DialogGetPiece piece = Dialog<DialogGetPiece>();
		piece.AllInventory = Images(piece, 3);
		Wire(piece, "label");

		// The last piece is picked up: saved, then shown.
		Data.WeaponCollect[1][19] = true;
		shell.ShowDialogGetPiece(1);
		Assert.Equal("Get Piece 20/20", Popup<DialogGetPiece>().label.text);
		Assert.False(Popup<DialogGetPiece>().AllInventory.Imgs[0].activeSelf);

		shell.InventoryBatPressed();
		inv.RightBg[4].GetComponent<InventoryItem>().SelectAction();
		Assert.Equal("Legend Bat", inv.LabelName.text);
		Assert.Equal("20/20", Label(inv.RightInfo[4], "LabelInfo").text);
		Assert.Equal("View Collect", Label(inv.Button[1], "LabelInfo").text);
		Frames(1, 1f);
		inv.RightButtonClick();
		DialogCollect collect = Popup<DialogCollect>();
		Assert.Equal("Legend Bat", collect.labelTitle.text);
		Assert.Equal("20/20", collect.labelNum.text);
		Assert.Equal("CLAM", collect.labelClam[2].text);
		Assert.Equal(10, Data.gemNum);

		collect.ClamAction0();
		collect.ClamAction0();
		collect.ClamAction1();
		Assert.Equal(80, Data.gemNum);
		Assert.Equal("CLAMED", collect.labelClam[0].text);
		collect.ClamAction2();
		Assert.True(Data.WeaponFlag[GlobeData.BatStartNum + 4]);
		Assert.True(Popup<DialogGetInventory>().AllInventory.Imgs[GlobeData.BatStartNum + 4].activeSelf);
		Assert.Equal("EQIUP", Label(inv.RightInfo[4], "LabelInfo").text);
		Frames(1);
		Assert.Null(Popup<DialogCollect>());

		DialogGetDeathBox box = Dialog<DialogGetDeathBox>();
		box.AllInventory = Images(box, 3);
		Wire(box, "label");
		shell.ShowDialogGetDeathBox(2, 5);
		Assert.Equal("X 5", Popup<DialogGetDeathBox>().label.text);
		Assert.True(Popup<DialogGetDeathBox>().AllInventory.Imgs[2].activeSelf);
		Frames(2);
		Assert.Null(Popup<DialogGetDeathBox>());
	}

	// Rule: pieces count per weapon; 5 pay 20 gems, 10 pay 50 more, and only all 20 unlock it.
	[Theory]
	[InlineData(4, 10)]
	[InlineData(5, 30)]
	[InlineData(19, 80)]
	public void PieceRewardsGoByTheWeaponsOwnCount(int pieces, int gems)
	{
		Pieces(0, 20);
		Pieces(1, pieces);
		Build();
		shell.ShowDialogCollect(1);
		DialogCollect collect = Popup<DialogCollect>();
		Assert.Equal(pieces + "/20", collect.labelNum.text);
		collect.ClamAction0();
		collect.ClamAction1();
		collect.ClamAction2();
		Assert.Equal(gems, Data.gemNum);
		Assert.False(Data.WeaponFlag[GlobeData.BatStartNum + 4]);
		Assert.Equal(pieces >= 5, collect.labelClam[0].gameObject.activeSelf);
	}

	// Rule, in the open world: after main mission 4 the unlock dialog closes back to play and lays the
	// pieces not yet found at the points of the collection data; the player picks one up by walking
	// into it.
	[Fact]
	public void UnlockLaysThePiecesNotFoundAndThePlayerPicksOneUp()
	{
		GameData data = Saved(3);
		data.WeaponCollect[1][1] = true;
		var items = (GameObject)Resources.Load("Data/CollectionItem");
		for (int n = 1; n <= 2; n++)
			Child(items, "Weapon1/Level0/" + n).transform.position = new Vector3(-47.5f, 0, 15.9f + n - 1);
		Child(items, "Weapon1/Level1/3");
		Prefab<InteractionObjectCollectWeapon>("Object/InventoryCollect1").gameObject.AddComponent<BoxCollider>().isTrigger = true;
		Dialog<DialogUnLockCollect>();
		StartGame();
		ComponentPlayer player = LoadSchool();
		Play(1);
		Assert.Empty(GameManager.Instance.GetComponentsInChildren<InteractionObjectCollectWeapon>());

		// Mission 4 is done (the saved MainNum follows it) and its end dialog opens this one over the map.
		data.MainNum = 4;
		var ui = MonoInstance<UIPlaying>.Instance;
		ui.ShowMap();
		ShellManager.Instance.ShowDialogUnLockCollect();
		Play(0.5f);
		ShellManager.Instance.popupsRoot.GetComponentInChildren<DialogUnLockCollect>().CloseAction();
		Play(0.5f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, ShellManager.Instance.popupsRoot.childCount);
		var piece = GameManager.Instance.GetComponentsInChildren<InteractionObjectCollectWeapon>().Single();
		Assert.Equal(new Vector3(-47.5f, 0, 15.9f), piece.transform.position);

		UICamera.currentTouch.pos = new Vector2(Screen.width / 2, Screen.height / 2 + 200);
		ui.Joystick.gameObject.SendMessage("OnPress", true);
		Play(1);
		Assert.True(piece == null);
		Assert.True(new StoreManager().gameData.WeaponCollect[1][0]);
		Assert.Equal("DialogGetPiece(Clone)", ShellManager.Instance.popupsRoot.GetChild(0).name);
	}
}
