using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Job 9: missions end with a medal and rewards, fail with retry offers, and level the player up;
// with a player in the school, the panels close back to play and a death is revived or skipped;
// then the rules of medals, rewards, levels and fail offers.
public class MissionTests : SchoolTest
{
	// A prefab: kept out of the scene until it is instantiated.
	internal static GameObject Prefab(string name, params Type[] components)
	{
		var go = (GameObject)Resources.Load("Prefabs/" + name + "-" + Guid.NewGuid().ToString("N"));
		go.name = name;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	internal static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = Obj(name, parent.transform);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	internal static new T Child<T>(GameObject parent, string name) where T : Component
	{
		return (T)Child(parent, name, typeof(T)).GetComponent(typeof(T));
	}

	internal static GameObject[] Objs(GameObject parent, string name, int n, params Type[] components)
	{
		return Enumerable.Range(0, n).Select(i => Child(parent, name + i, components)).ToArray();
	}

	internal static T[] Objs<T>(GameObject parent, string name, int n) where T : Component
	{
		return Enumerable.Range(0, n).Select(i => Child<T>(parent, name + i)).ToArray();
	}

	// A popup prefab: the dialog with its controller.
	internal static T Dialog<T>(out GameObject prefab) where T : UIDialog
	{
		prefab = Prefab(typeof(T).Name, typeof(T), typeof(ControlStateController));
		T dialog = prefab.GetComponent<T>();
		dialog.controller = prefab.GetComponent<ControlStateController>();
		return dialog;
	}

	// The first scene's object: ShellManager with the top bar and the popup root; fill sets the rest
	// of its fields before Awake. The saved level loads on the first frame.
	internal static ShellManager Shell(Action<ShellManager> fill = null)
	{
		var go = new GameObject("ShellManager");
		go.SetActive(false);
		var shell = go.AddComponent<ShellManager>();
		shell.popupsRoot = Child(go, "Popups").transform;
		var top = Child<TopMenu>(go, "TopMenu");
		top.money = Child<UILabel>(top.gameObject, "Money");
		top.gem = Child<UILabel>(top.gameObject, "Gem");
		top.backButton = Objs(top.gameObject, "Back", 2);
		shell.TopMenu = top;
		var tutorial = Child<TutorialMenu>(go, "TutorialMenu");
		tutorial.hp = Child(go, "Hp");
		tutorial.crim = Child(go, "Crim");
		tutorial.black = Child(go, "Black");
		shell.TutorialMenu = tutorial;
		fill?.Invoke(shell);
		go.SetActive(true);
		Frames(1);
		return shell;
	}

	// The sound manager with the scene's sources (27 and 28 are the two music tracks).
	internal static AudioManager Audio()
	{
		var go = new GameObject("AudioManager");
		go.SetActive(false);
		var audio = go.AddComponent<AudioManager>();
		audio.audioSources = Objs<AudioSource>(go, "Source", 29);
		go.SetActive(true);
		return audio;
	}

	// The minimap, kept over level loads; it also shows the loading screen.
	internal static MiniMapManager MiniMap()
	{
		var go = new GameObject("MiniMap");
		go.SetActive(false);
		var map = go.AddComponent<MiniMapManager>();
		map.miniCamera = Child(go, "MiniCamera");
		map.lineRender = Child<LineRenderer>(go, "Line");
		go.SetActive(true);
		return map;
	}

	// The level's HUD as far as the end of a mission reaches it, and the black cover.
	internal static UIPlaying Hud()
	{
		var go = new GameObject("UIPlaying");
		go.SetActive(false);
		var hud = go.AddComponent<UIPlaying>();
		hud.interMid = Child(go, "Mid").transform;
		hud.interLeft = Child(go, "Left").transform;
		hud.interRight = Child(go, "Right").transform;
		go.SetActive(true);
		Child<BlackScreen>(go, "Black").black = Child<UIWidget>(go, "Cover");
		return hud;
	}

	// The HUD with the parts that hiding it reaches; the panels with scripts of their own are left asleep.
	internal static UIPlaying HudParts()
	{
		UIPlaying hud = Hud();
		GameObject p = hud.gameObject;
		GameObject panels = Child(p, "Panels");
		panels.SetActive(false);
		hud.View = Child(p, "View");
		hud.objUp = Child(p, "Up");
		hud.slingAim = Child(p, "SlingAim");
		hud.arrow = Child(p, "Arrow");
		hud.runProgress = Child(p, "RunProgress");
		hud.basketObj = Child(p, "Basket");
		hud.mapHand = Child(p, "MapHand");
		hud.Joystick = Child<MyJoystick>(panels, "Joystick");
		hud.collectLabelInfo = Child<UILabel>(p, "CollectInfo");
		hud.slingLabelInfo = Child<UILabel>(p, "SlingInfo");
		hud.missionStart = Child<MissionStart>(panels, "MissionStart");
		hud.gameStart = Child<GameStart>(panels, "GameStart");
		hud.classStart = Child<ClassStart>(panels, "ClassStart");
		hud.missionInfo = Child<MissionInfo>(panels, "MissionInfo");
		hud.gameInfo = Child<GameInfo>(panels, "GameInfo");
		hud.classInfo = Child<ClassInfo>(panels, "ClassInfo");
		hud.shopInfo = Child<ShopInfo>(panels, "ShopInfo");
		hud.aimBlackBoard = Child<AimBlackBoard>(panels, "Aim");
		hud.dialogGame = Child<DialogGame>(panels, "Buttons");
		return hud;
	}

	static MissionEnd EndPanel(ShellManager shell)
	{
		var dialog = Dialog<DialogMissionEnd>(out shell.DialogMissionEnd);
		var end = dialog.missionEnd = Child<MissionEnd>(dialog.gameObject, "MissionEnd");
		GameObject p = end.gameObject;
		end.labelName = Child<UILabel>(p, "Name");
		end.labelType = Child<UILabel>(p, "Type");
		end.medal = Objs(p, "Medal", 3);
		end.challenge = Objs(p, "Challenge", 2);
		end.labelCha = Objs<UILabel>(p, "Goal", 2);
		end.Check = Objs(p, "Check", 2);
		end.labelReward = Objs<UILabel>(p, "Reward", 5);
		end.ChaObj = Child(p, "Cha");
		end.InfoObj = Child(p, "Info");
		end.rewardObj = Child(p, "Gift");
		end.rewardImg = Objs(end.rewardObj, "Img", 3);
		end.bg = Objs<UISprite>(p, "Bg", 2);
		end.labelTap = Child(p, "Tap");
		return end;
	}

	static TaskMainMenu ListMenu(ShellManager shell, E_TaskType type)
	{
		var menu = Child<TaskMainMenu>(shell.gameObject, type + "Menu");
		GameObject p = menu.gameObject;
		menu.Type = type;
		menu.bg = Child(p, "Bg");
		menu.table = Child<UIVTable>(p, "Table");
		menu.labelType = Child<UILabel>(p, "Type");
		menu.labelName = Child<UILabel>(p, "Name");
		GameObject info = Child(p, "Info");
		menu.medal = Objs(info, "Medal", 3);
		menu.challenge = Objs(info, "Challenge", 2);
		menu.labelCha = Objs<UILabel>(info, "Goal", 2);
		menu.Check = Objs(info, "Check", 2);
		menu.RetryButton = Child(info, "Retry");
		menu.itemPrefab = Prefab("MissionItem", typeof(MissionItem));
		var item = menu.itemPrefab.GetComponent<MissionItem>();
		item.selectObj = Child(item.gameObject, "Select");
		item.labelName = Child<UILabel>(item.gameObject, "Name");
		item.Medals = Objs(item.gameObject, "Medal", 3);
		return menu;
	}

	// The state a main mission's mode leaves when it ends (or, with end false, holds while it runs):
	// its number, its slot and the goals met.
	static void EndMainMission(int slot, bool goal1, bool goal2, bool end = true)
	{
		ModeManager mode = AppManager.Instance.ModeManager;
		mode.ModeType = E_GameMode.Attack;
		mode.MainNum = slot + 3;
		mode.SideNum = -1;
		mode.ClassNum = -1;
		mode.MissionNum = slot;
		mode.GoalFlag = new[] { goal1, goal2 };
		if (end) AppManager.Instance.UpdateData();
	}

	[Fact]
	public void ClearedMissionGivesMedalGiftRewardsAndLevelUp()
	{
		ShellManager shell = Shell(s => EndPanel(s));
		MiniMap();
		HudParts();
		GameData data = AppManager.Instance.StoreManager.gameData;
		data.ExpNum = 100;

		// Main mission 5 ("Escort Wiky", slot 2) with the first of its two goals met.
		EndMainMission(2, true, false);

		Assert.Equal(2, new StoreManager().gameData.MissionData[2].completeNum);
		Assert.Equal(1400, data.moneyNum);
		Assert.Equal("1400", ((TopMenu)shell.TopMenu).money.text);
		Assert.Equal(260, data.ExpNum);
		Assert.True(AppManager.Instance.IsShowLevelUp);
		Assert.Equal(100, data.RepuNum[0]);
		Assert.True(data.WeaponFlag[GlobeData.BatStartNum]);
		Assert.Equal(1f, BlackScreen.instance.black.alpha);

		// The HUD opens the result panel a second later.
		Frames(9);
		Assert.Null(shell.popupsRoot.GetComponentInChildren<MissionEnd>());
		Frames(2);
		MissionEnd end = shell.popupsRoot.GetComponentInChildren<MissionEnd>();
		Assert.Equal("[3EF6F6]MAIN MISSION[-]", end.labelType.text);
		Assert.Equal("Escort Wiky", end.labelName.text);
		Assert.Equal(new[] { false, true, false }, end.medal.Select(m => m.activeSelf));
		Assert.True(end.Check[0].activeSelf);
		Assert.False(end.Check[1].activeSelf);
		Assert.Equal("[27FF06]400[-]", end.labelReward[0].text);
		Assert.Equal("[27FF06]160[-]", end.labelReward[1].text);
		Assert.Equal("Nerds [27FF06]+100[-]", end.labelReward[2].text);
		Assert.Equal("Bat", end.labelReward[3].text);
		Assert.Equal(new[] { false, true, false }, end.rewardImg.Select(m => m.activeSelf));
	}

	[Fact]
	public void ListsShowPlayedMissionsAndRetryLoadsTheMissionsScene()
	{
		TaskMainMenu main = null, side = null;
		ShellManager shell = Shell(s =>
		{
			s.TaskMissionMenu = main = ListMenu(s, E_TaskType.Main);
			s.TaskSideMenu = side = ListMenu(s, E_TaskType.Side);
			s.LevelData = Child<LevelData>(s.gameObject, "LevelData");
			s.LevelData.levelScene = new E_SceneType[38];
			s.LevelData.levelGameMode = new E_GameMode[38];
			s.LevelData.levelNum = new int[38];
			s.LevelData.levelScene[21] = E_SceneType.CLUB;
			s.LevelData.levelGameMode[21] = E_GameMode.Collect;
			s.LevelData.levelNum[21] = 1;
		});
		Audio();
		MiniMap();
		GameData data = AppManager.Instance.StoreManager.gameData;
		data.MainNum = 5;
		data.MissionData[1].completeNum = 2;
		data.MissionData[21].completeNum = 3;

		shell.TaskMissionPressed();
		MissionItem[] items = main.table.GetComponentsInChildren<MissionItem>();
		Assert.Equal(new[] { "1. Learn to Fight", "2. Chemistry Homework", "3. Escort Wiky" }, items.Select(i => i.labelName.text));
		Assert.Equal(new[] { false, true, false }, items[1].Medals.Select(m => m.activeSelf));
		Assert.Equal("Learn to Fight", main.labelName.text);
		Assert.False(main.challenge[0].activeSelf);
		items[2].SelectAction();
		Assert.Equal("Escort Wiky", main.labelName.text);
		Assert.Equal("Shark is over 80% health", main.labelCha[1].text);

		// Side missions are listed once cleared.
		Frames(10);
		shell.TaskSidePressed();
		MissionItem listed = Assert.Single(side.table.GetComponentsInChildren<MissionItem>());
		Assert.Equal("2. Morning Run", listed.labelName.text);
		Assert.Equal("SIDE MISSION", side.labelType.text);
		Assert.True(side.medal[2].activeSelf);

		Frames(10);
		side.RestartMissionAction();
		Frames(1);
		ModeManager mode = AppManager.Instance.ModeManager;
		Assert.Equal("loading", Application.loadedLevelName);
		Assert.Equal(new[] { -1, 2, 1 }, new[] { mode.MainNum, mode.SideNum, mode.LevelNum });
		Assert.Equal(E_GameMode.Collect, mode.ModeType);
		Assert.Equal(E_SceneType.CLUB, AppManager.Instance.PortalData.type);
	}

	[Theory]
	[InlineData(E_TaskType.Main, 5, 2, 0, "Escort Wiky", "400", "Nerds [27FF06]+100[-]", -1, "Bat")]
	[InlineData(E_TaskType.Main, 5, 2, 1, "Escort Wiky", "100", "Nerds [27FF06]+20[-]", -1, "Bat")]
	[InlineData(E_TaskType.Side, 2, 21, 3, "Morning Run", "72", "Jocks [27FF06]+10[-]", 2, null)]
	public void BriefingPreviewsTheRewardsOfTheNextClear(E_TaskType type, int num, int slot, int clears, string name, string coin, string respect, int medal, string gift)
	{
		Shell();
		UIPlaying hud = HudParts();
		MissionInfo info = hud.missionInfo;
		GameObject p = info.gameObject;
		info.labelType = Child<UILabel>(p, "Type");
		info.labelName = Child<UILabel>(p, "Name");
		info.labelInfo = Child<UILabel>(p, "Info");
		info.medal = Objs(p, "Medal", 3);
		info.bg = Objs(p, "Bg", 2);
		info.labelReward = Objs<UILabel>(p, "Reward", 5);
		info.rewardObj = Child(p, "Gift");
		info.rewardImg = Objs(info.rewardObj, "Img", 3);
		MissionStart start = hud.missionStart;
		start.labelType = Child<UILabel>(start.gameObject, "Type");
		start.labelName = Child<UILabel>(start.gameObject, "Name");
		start.medal = Objs(start.gameObject, "Medal", 3);
		AppManager.Instance.StoreManager.gameData.MissionData[slot].completeNum = clears;

		hud.ShowMissionInfo(num, type);
		Assert.Equal(name, info.labelName.text);
		Assert.Equal("[27FF06]" + coin + "[-]", info.labelReward[0].text);
		Assert.Equal(respect, info.labelReward[2].text);
		Assert.Equal(medal, Array.FindIndex(info.medal, m => m.activeSelf));
		Assert.Equal(gift != null, info.rewardObj.activeSelf);
		Assert.Equal(gift ?? "", info.labelReward[3].text);

		// The start prompt is given the marker's place in the task list, one below the number.
		start.Set(num - 1, type);
		Assert.Equal(name, start.labelName.text);
		Assert.Equal(medal, Array.FindIndex(start.medal, m => m.activeSelf));
	}

	[Theory]
	[InlineData(7, false, false, 3)] // a mission without goals gets the gold medal once it ends
	[InlineData(1, false, false, 1)]
	[InlineData(1, true, false, 3)]
	[InlineData(2, false, false, 1)]
	[InlineData(2, false, true, 2)]
	[InlineData(2, true, true, 3)]
	public void MedalCountsTheGoalsMet(int slot, bool goal1, bool goal2, int medal)
	{
		Shell();
		Hud();
		EndMainMission(slot, goal1, goal2);
		Assert.Equal(medal, AppManager.Instance.StoreManager.gameData.MissionData[slot].completeNum);
	}

	[Fact]
	public void GoalsAddUpOverRunsAndRepeatRunsPayTheRepeatRewards()
	{
		ShellManager shell = Shell(s => EndPanel(s));
		MiniMap();
		HudParts();
		GameData data = AppManager.Instance.StoreManager.gameData;
		EndMainMission(1, false, false);
		Assert.Equal(new[] { 100, -50, 0, 0 }, data.RepuNum);
		EndMainMission(1, true, false);
		Assert.Equal(3, data.MissionData[1].completeNum);
		Assert.Equal(1000 + 350 + 87, data.moneyNum);
		Assert.Equal(130 + 32, data.ExpNum);
		Assert.False(AppManager.Instance.IsShowLevelUp);
		Assert.Equal(new[] { 120, -60, 0, 0 }, data.RepuNum);

		EndMainMission(2, true, false);
		Assert.True(AppManager.Instance.IsShowLevelUp);
		EndMainMission(2, false, true);
		Assert.Equal(3, data.MissionData[2].completeNum);

		// "The Counselor" pays respect to every group.
		EndMainMission(7, false, false);
		Assert.Equal(new[] { 290, -10, 50, 50 }, data.RepuNum);

		// A skip right after a replay pays the skipped mission's first-clear rewards.
		EndMainMission(1, false, false);
		int money = data.moneyNum, exp = data.ExpNum;
		EndMainMission(3, false, false, false);
		AppManager.Instance.UpdateSkipMission();
		Assert.Equal((money + 450, exp + 190), (data.moneyNum, data.ExpNum));
		Assert.Equal("[27FF06]450[-]", shell.popupsRoot.GetComponentInChildren<MissionEnd>().labelReward[0].text);
	}

	[Theory]
	[InlineData(199, "Lv.1", 268, "20")]
	[InlineData(200, "Lv.2", 10, "23")] // an empty bar keeps 10 px
	[InlineData(350, "Lv.2", 135, "23")] // half of the 200 to 500 band
	[InlineData(20900, "Lv.20(Max Level)", -1, "77")] // the top level hides the bar
	public void LevelFollowsExperience(int exp, string level, int bar, string strength)
	{
		DialogLevel dialog = null;
		ShellManager shell = Shell(s => dialog = Dialog<DialogLevel>(out s.DialogLevel));
		dialog.labelLevel = Child<UILabel>(dialog.gameObject, "Level");
		dialog.spriteArry = Objs<UISprite>(dialog.gameObject, "Bar", 5);
		foreach (UISprite bar5 in dialog.spriteArry.Skip(1))
		{
			Child<UILabel>(bar5.gameObject, "LabelName");
			Child<UILabel>(bar5.gameObject, "LabelNum");
		}
		AppManager.Instance.StoreManager.gameData.ExpNum = exp;

		shell.ShowDialogLevel();

		DialogLevel shown = shell.popupsRoot.GetComponentInChildren<DialogLevel>();
		Assert.Equal(level, shown.labelLevel.text);
		Assert.Equal(bar >= 0, shown.spriteArry[0].gameObject.activeSelf);
		if (bar >= 0) Assert.Equal(bar, shown.spriteArry[0].width);
		Transform str = shown.spriteArry[1].transform;
		Assert.Equal("Strength", str.Find("LabelName").GetComponent<UILabel>().text);
		Assert.Equal(strength, str.Find("LabelNum").GetComponent<UILabel>().text);
	}

	[Theory]
	[InlineData(false, false, 0, new[] { 0, 1 })] // a first failure leads back to the menus
	[InlineData(true, true, 0, new[] { 0, 1, 2, 3 })] // killed, never cleared: revive and skip too
	[InlineData(true, true, 1, new[] { 0, 1, 2 })] // killed in a replay of a cleared one: no skip
	public void FailOffersMenusReviveAndSkip(bool death, bool playedBefore, int medal, int[] buttons)
	{
		DialogMissionFail dialog = null;
		ShellManager shell = Shell(s => dialog = Dialog<DialogMissionFail>(out s.DialogMissionFail));
		dialog.labelName = Child<UILabel>(dialog.gameObject, "Name");
		dialog.labelType = Child<UILabel>(dialog.gameObject, "Type");
		dialog.Button = Objs(dialog.gameObject, "Button", 4, typeof(BoxCollider));
		Audio();
		MissionData mission = AppManager.Instance.StoreManager.gameData.MissionData[2];
		mission.NotFirst = playedBefore;
		mission.completeNum = medal;
		AppManager.Instance.StoreManager.Save();
		AppManager.Instance.ModeManager.ModeType = E_GameMode.Attack;

		shell.ShowDialogMissionFail(5, E_TaskType.Main, death, false, null);
		Frames(1);

		DialogMissionFail shown = shell.popupsRoot.GetComponentInChildren<DialogMissionFail>();
		Assert.Equal("Escort Wiky", shown.labelName.text);
		int[] offered = Enumerable.Range(0, 4).Where(i => shown.Button[i].activeSelf).ToArray();
		Assert.Equal(buttons, offered);
		Assert.Equal(buttons.Select((b, i) => i * 100 - 50 * (buttons.Length - 1f)), offered.Select(i => shown.Button[i].transform.localPosition.x));
		Assert.True(new StoreManager().gameData.MissionData[2].NotFirst);
	}

	// In the school with a player: the end panel (and the level-up one if due) closes back to play.
	[Theory]
	[InlineData(190, true)]
	[InlineData(0, false)]
	public void ClosingTheEndPanelGoesBackToPlayThroughAnyLevelUp(int exp, bool levelUp)
	{
		Saved(5).ExpNum = exp;
		StartGame();
		ShellManager shell = ShellManager.Instance;
		EndPanel(shell);
		var up = Dialog<DialogLevelUp>(out shell.DialogLevelUp);
		up.labelLevel = Child<UILabel>(up.gameObject, "Level");
		up.labelName = Objs<UILabel>(up.gameObject, "Name", 4);
		foreach (UILabel name in up.labelName) Child<UILabel>(name.gameObject, "Label");
		ComponentPlayer player = LoadSchool();
		Play(1);
		var ui = MonoInstance<UIPlaying>.Instance;
		player.Owner.BlackBoard.Health = 30;

		// Main mission 6 ends; its released mode hands back to free play while the panel is up.
		EndMainMission(3, true, true);
		AppManager.Instance.ModeManager.ModeType = E_GameMode.Normal;
		Play(1.2f);
		Assert.False(ui.Joystick.gameObject.activeSelf);
		shell.popupsRoot.GetComponentInChildren<DialogMissionEnd>().CloseAction();

		DialogLevelUp shown = shell.popupsRoot.GetComponentInChildren<DialogLevelUp>();
		Assert.Equal(levelUp, shown != null);
		if (levelUp)
		{
			Assert.Equal("Lv.1-> Lv.2", shown.labelLevel.text);
			Assert.Equal("Strength", shown.labelName[0].text);
			Assert.Equal(player.Owner.BlackBoard.RealMaxHealth, player.Owner.BlackBoard.Health);
			shown.CloseAction();
		}
		Assert.Equal(1f, Time.timeScale);
		Assert.True(ui.Joystick.gameObject.activeSelf);
		Assert.True(ui.View.activeSelf);
	}

	// Killed in main mission 5, played before and never cleared: revive or skip, each for 10 gems.
	// A revive heals and goes on with the mission; a skip clears it with one medal, returns the NPCs,
	// revives the player in free play and shows the next mission's marker.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void DeathInAMissionRevivesOrSkipsForGems(bool skip)
	{
		GameData data = Saved(4);
		data.gemNum = 25;
		data.MissionData[2].NotFirst = true;
		Marker("Main/Main5", E_GameMode.Attack, 30);
		Marker("Main/Main6", E_GameMode.Attack, 40);
		StartGame();
		ShellManager shell = ShellManager.Instance;
		var fail = Dialog<DialogMissionFail>(out shell.DialogMissionFail);
		fail.labelName = Child<UILabel>(fail.gameObject, "Name");
		fail.labelType = Child<UILabel>(fail.gameObject, "Type");
		fail.Button = Objs(fail.gameObject, "Button", 4, typeof(BoxCollider));
		var query = Dialog<DialogQuery>(out shell.DialogQuery);
		query.labelName = Child<UILabel>(query.gameObject, "Name");
		query.labelDes = Child<UILabel>(query.gameObject, "Des");
		query.adsObj = Child(query.gameObject, "Ads");
		query.unAdsObj = Child(query.gameObject, "UnAds");
		ComponentPlayer player = LoadSchool();
		EnemyPrefab<ComponentEnemyBoy>(E_EnemyType.SportBoy);
		Play(0.5f);
		AgentHuman npc = GameManager.Instance.SpawnEnemy(SpawnPoint(E_EnemyType.SportBoy,
			player.transform.position + new Vector3(0, 0, 5), Vector3.forward, 0)).GetComponent<AgentHuman>();
		EndMainMission(2, false, false, false);
		player.Owner.BlackBoard.Health = 1;
		player.Owner.OnProjectileDone(npc);
		Play(2);

		DialogMissionFail shown = shell.popupsRoot.GetComponentInChildren<DialogMissionFail>();
		Assert.True(shown.Button[2].activeSelf && shown.Button[3].activeSelf);
		if (skip) shown.PassAction(); else shown.RevivalAction();
		shell.popupsRoot.GetComponentInChildren<DialogQuery>().YesAction();
		Play(1);
		Assert.Equal(15, new StoreManager().gameData.gemNum);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(player.Owner.IsAlive);
		Assert.Equal(player.Owner.BlackBoard.RealMaxHealth, player.Owner.BlackBoard.Health);
		Assert.Equal(skip ? E_GameMode.Normal : E_GameMode.Attack, AppManager.Instance.ModeManager.ModeType);
		Assert.Equal(!skip, npc.gameObject.activeSelf);
		Assert.Equal(skip ? 1 : 0, data.MissionData[2].completeNum);
		Assert.Equal(skip ? 5 : 4, data.MainNum);
		Assert.Equal(skip, GameManager.Instance.MainTask[5].gameObject.activeSelf);
	}
}
