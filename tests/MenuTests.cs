using UnityEngine;
using Xunit;

// In the open world, the pause button opens the main menu over the school (the daily bonus
// once after install, the big map up, the game camera off, the top bar refreshed, the gloves hand
// shown) and the back key returns to play. Rule: from another menu the back key asks to exit. Rule: a
// retry from the big map in an indoor scene brings back that scene's own minimap.
public class MenuTests : SchoolTest
{
	// The main menu with its big map and ad offers, on the shell.
	static MainMenu MapMenu(ShellManager sm)
	{
		var menu = Child<MainMenu>(sm.gameObject, "MainMenu");
		menu.mainController = menu.gameObject.AddComponent<ControlStateController>();
		Wire(menu, "Sale", "SaleLabel", "DailyPack", "DailyLabel", "map", "RedPoint", "Task", "ads");
		Wire(menu.map, "PlayerSprite", "Main", "SidePrefab");
		Wire(menu.ads, "AdsGem", "AdsMoney", "UnAdsGem", "UnAdsMoney");
		sm.MainMenu = menu;
		return menu;
	}

	[Fact]
	public void PauseOpensTheMapMenuOnceWithTheBonusAndBackReturnsToPlay()
	{
		GameData data = Saved(22);
		data.moneyNum = 777;
		data.LockGloves = false;
		StartGame();
		ComponentPlayer player = LoadSchool();
		ShellManager sm = ShellManager.Instance;
		MainMenu menu = MapMenu(sm);
		var ui = MonoInstance<UIPlaying>.Instance;
		var pause = Child<UIButton>(ui.View, "Pause");
		EventDelegate.Add(pause.onClick, sm.ShowMainMenu);
		Play(1);

		pause.gameObject.SendMessage("OnClick");
		Play(0.5f);
		Assert.Same(menu, sm.activeMenu);
		Assert.Equal("777", ((TopMenu)sm.TopMenu).money.text);
		Assert.Equal("DialogDailyBonus(Clone)", sm.popupsRoot.GetChild(0).name);
		Assert.False(GameCamera.Instance.MainCamera.gameObject.activeSelf);
		Assert.True(MiniMapManager.Instance.mainCamera.activeSelf);
		Assert.True(menu.map.gameObject.activeSelf);
		Assert.True(sm.TutorialMenu.hand[8].activeSelf);
		Assert.True(Time.timeScale < 0.001f);

		Input.PressKey(KeyCode.Escape);
		Play(0.5f);
		Assert.Null(sm.activeMenu);
		Assert.True(GameCamera.Instance.MainCamera.gameObject.activeSelf);
		Assert.False(MiniMapManager.Instance.mainCamera.activeSelf);
		Assert.False(menu.map.gameObject.activeSelf);
		Assert.False(sm.TutorialMenu.hand[8].activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(AppManager.Instance.StoreManager.gameData.TutorialGloves);

		// The bonus came once after install: the second pause opens the menu alone.
		pause.gameObject.SendMessage("OnClick");
		Play(0.5f);
		Assert.Same(menu, sm.activeMenu);
		Assert.Equal(1, sm.popupsRoot.childCount);
	}

	// Rule: a menu other than the main one switches the top bar to its second back button, and there
	// the back key (through BackKeyManager) asks to exit.
	[Fact]
	public void BackKeyAsksToExitFromAMenuOtherThanTheMain()
	{
		Wire(Dialog<DialogExitGame>(), "button", "label");
		var blank = Menu<ShellMenu>();
		ShellManager shell = StartGame(blank);
		shell.BlankMenu = blank;
		TopMenu top = (TopMenu)shell.TopMenu;
		Frames(1);

		shell.SetActiveMenu(shell.BlankMenu);
		Assert.Equal(ControlStateController.ControlState.BringIn, shell.BlankMenu.Controller.State);
		Assert.False(top.backButton[0].activeSelf);
		Assert.True(top.backButton[1].activeSelf);

		Input.PressKey(KeyCode.Escape);
		Frames(1);
		DialogExitGame exit = Popup<DialogExitGame>();
		Assert.Equal(new Vector3(0, -180, 0), exit.button.localPosition);
		exit.NoAction();
		Frames(1);
		Assert.Equal(0, shell.popupsRoot.childCount);
	}

	// Rule: in the fight club the big map opens on the school's map, and a retry from the menu brings
	// the club's own map back.
	[Fact]
	public void RetryFromTheBigMapInTheClubBringsBackTheClubsMap()
	{
		Saved(22);
		AppManager.Instance.StoreManager.playerBaseData.Type = E_SceneType.CLUB;
		AppManager.Instance.StoreManager.Save();
		var blank = Menu<ShellMenu>();
		ShellManager sm = StartGame(blank);
		sm.BlankMenu = blank;
		LoadSchool();
		MainMenu menu = MapMenu(sm);
		Play(1);
		GameObject[] maps = MiniMapManager.Instance.mapArry;
		Assert.True(maps[1].activeSelf);

		sm.ShowMainMenu();
		Play(0.5f);
		Assert.True(maps[0].activeSelf);
		sm.RestartMission();
		Assert.True(maps[1].activeSelf);
		Assert.False(maps[0].activeSelf);
	}

	// Rule: a menu brought in again while its dismiss still plays ends shown where its bring-in puts it.
	[Fact]
	public void MenuBroughtInWhileDismissingEndsShown()
	{
		GameObject menu = Obj("Menu");
		var slideIn = menu.AddComponent<TweenPosition>();
		slideIn.tweenGroup = 2;
		slideIn.from = new Vector3(0, -500, 0);
		slideIn.duration = 0.5f;
		var slideOut = menu.AddComponent<TweenPosition>();
		slideOut.tweenGroup = 1;
		slideOut.to = new Vector3(0, -500, 0);
		var control = menu.AddComponent<ControlStateController>();
		control.spicalState = true;
		control.BringIn();
		Frames(10);
		control.Dismiss();
		Frames(2);

		control.BringIn();
		Frames(15);
		Assert.Equal(ControlStateController.ControlState.Active, control.State);
		Assert.Equal(0f, menu.transform.localPosition.y);
	}
}
