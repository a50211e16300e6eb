using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Missions end with a medal and rewards, fail with retry offers, and level the player up;
// with a player in the school, the panels close back to play and a death is revived or skipped;
// then the rules of medals, rewards, levels and fail offers.
public class MissionTests : SchoolTest
{
	// The popup prefabs of a mission's end (its result panel) and of its failure.
	static void EndPanel()
	{
		var dialog = Dialog<DialogMissionEnd>();
		Wire(dialog, "missionEnd");
		Wire(dialog.missionEnd, "labelName", "labelType", "medal:3", "challenge:2", "labelCha:2", "Check:2",
			"labelReward:5", "ChaObj", "InfoObj", "rewardObj", "rewardImg:3", "bg:2", "labelTap");
	}

	static void FailDialog()
	{
		var fail = Dialog<DialogMissionFail>();
		Wire(fail, "labelName", "labelType", "Button:4");
		foreach (GameObject b in fail.Button) b.AddComponent<BoxCollider>();
	}

	static TaskMainMenu ListMenu(E_TaskType type)
	{
		var menu = Menu<TaskMainMenu>();
		menu.Type = type;
		Wire(menu, "bg", "table", "labelType", "labelName", "labelCha:2", "RetryButton");
		// The medals' parent is the detail panel.
		GameObject info = Child(menu.gameObject, "Info");
		menu.medal = Children(info, "Medal", 3);
		menu.challenge = Children(info, "Challenge", 2);
		menu.Check = Children(info, "Check", 2);
		menu.itemPrefab = Prefab<MissionItem>("MissionItem").gameObject;
		Wire(menu.itemPrefab.GetComponent<MissionItem>(), "selectObj", "labelName", "Medals:3");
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
		EndPanel();
		GameData data = Saved(0);
		data.ExpNum = 100;
		StartGame();
		LoadSchool();

		// Main mission 5 ("Escort Wiky", slot 2) with the first of its two goals met.
		EndMainMission(2, true, false);

		Assert.Equal(2, new StoreManager().gameData.MissionData[2].completeNum);
		Assert.Equal(1400, data.moneyNum);
		Assert.Equal("1400", ((TopMenu)ShellManager.Instance.TopMenu).money.text);
		Assert.Equal(260, data.ExpNum);
		Assert.True(AppManager.Instance.IsShowLevelUp);
		Assert.Equal(100, data.RepuNum[0]);
		Assert.True(data.WeaponFlag[GlobeData.BatStartNum]);
		Assert.Equal(1f, BlackScreen.instance.black.alpha);

		// The HUD opens the result panel a second later.
		Frames(9);
		Assert.Null(Popup<MissionEnd>());
		Frames(2);
		MissionEnd end = Popup<MissionEnd>();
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
		TaskMainMenu main = ListMenu(E_TaskType.Main), side = ListMenu(E_TaskType.Side);
		StartGame(main, side);
		ShellManager shell = ShellManager.Instance;
		shell.TaskMissionMenu = main;
		shell.TaskSideMenu = side;
		shell.LevelData.levelGameMode = new E_GameMode[38];
		shell.LevelData.levelNum = new int[38];
		shell.LevelData.levelScene[21] = E_SceneType.CLUB;
		shell.LevelData.levelGameMode[21] = E_GameMode.Collect;
		shell.LevelData.levelNum[21] = 1;
		Frames(1);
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
		Saved(0);
		StartGame();
		LoadSchool();
		UIPlaying hud = MonoInstance<UIPlaying>.Instance;
		MissionInfo info = hud.missionInfo;
		MissionStart start = hud.missionStart;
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
		Saved(0);
		StartGame();
		LoadSchool();
		EndMainMission(slot, goal1, goal2);
		Assert.Equal(medal, AppManager.Instance.StoreManager.gameData.MissionData[slot].completeNum);
	}

	[Fact]
	public void GoalsAddUpOverRunsAndRepeatRunsPayTheRepeatRewards()
	{
		EndPanel();
		GameData data = Saved(0);
		StartGame();
		LoadSchool();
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
		Assert.Equal("[27FF06]450[-]", Popup<MissionEnd>().labelReward[0].text);

		// A skip of a mission cleared with three medals keeps them.
		EndMainMission(2, false, false, false);
		AppManager.Instance.UpdateSkipMission();
		Assert.Equal(3, data.MissionData[2].completeNum);

		// A skip of the fight tutorial (main mission 2, which runs with no slot) clears slot 0.
		EndMainMission(-1, false, false, false);
		AppManager.Instance.UpdateSkipMission();
		Assert.Equal(1, data.MissionData[0].completeNum);
	}

	[Theory]
	[InlineData(200, "Lv.2", 10, "23")] // an empty bar keeps 10 px
	[InlineData(350, "Lv.2", 135, "23")] // half of the 200 to 500 band
	[InlineData(20900, "Lv.20(Max Level)", -1, "77")] // the top level hides the bar
	public void LevelFollowsExperience(int exp, string level, int bar, string strength)
	{
		DialogLevel dialog = Dialog<DialogLevel>();
		Wire(dialog, "labelLevel", "spriteArry:5");
		foreach (UISprite statBar in dialog.spriteArry.Skip(1))
		{
			Child<UILabel>(statBar.gameObject, "LabelName");
			Child<UILabel>(statBar.gameObject, "LabelNum");
		}
		AppManager.Instance.StoreManager.gameData.ExpNum = exp;
		StartGame();
		Frames(1);

		ShellManager.Instance.ShowDialogLevel();

		DialogLevel shown = Popup<DialogLevel>();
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
		FailDialog();
		StartGame();
		Frames(1);
		MissionData mission = AppManager.Instance.StoreManager.gameData.MissionData[2];
		mission.NotFirst = playedBefore;
		mission.completeNum = medal;
		AppManager.Instance.StoreManager.Save();
		AppManager.Instance.ModeManager.ModeType = E_GameMode.Attack;

		ShellManager.Instance.ShowDialogMissionFail(5, E_TaskType.Main, death, false, null);
		Frames(1);

		DialogMissionFail shown = Popup<DialogMissionFail>();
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
		EndPanel();
		var up = Dialog<DialogLevelUp>();
		Wire(up, "labelLevel", "labelName:4");
		foreach (UILabel name in up.labelName) Child<UILabel>(name.gameObject, "Label");
		StartGame();
		ComponentPlayer player = LoadSchool();
		Play(1);
		var ui = MonoInstance<UIPlaying>.Instance;
		player.Owner.BlackBoard.Health = 30;

		// Main mission 6 ends; its released mode hands back to free play while the panel is up.
		EndMainMission(3, true, true);
		AppManager.Instance.ModeManager.ModeType = E_GameMode.Normal;
		Play(1.2f);
		Assert.False(ui.Joystick.gameObject.activeSelf);
		Popup<DialogMissionEnd>().CloseAction();

		DialogLevelUp shown = Popup<DialogLevelUp>();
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
		FailDialog();
		QueryDialog();
		StartGame();
		ComponentPlayer player = LoadSchool();
		EnemyPrefab<ComponentEnemyBoy>(E_EnemyType.SportBoy);
		Play(0.5f);
		AgentHuman npc = GameManager.Instance.SpawnEnemy(SpawnPoint(E_EnemyType.SportBoy,
			player.transform.position + new Vector3(0, 0, 5), Vector3.forward, 0)).GetComponent<AgentHuman>();
		EndMainMission(2, false, false, false);
		player.Owner.BlackBoard.Health = 1;
		player.Owner.OnProjectileDone(npc);
		Play(2);

		DialogMissionFail shown = Popup<DialogMissionFail>();
		Assert.True(shown.Button[2].activeSelf && shown.Button[3].activeSelf);
		if (skip) shown.PassAction(); else shown.RevivalAction();
		Popup<DialogQuery>().YesAction();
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
