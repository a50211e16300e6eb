using System.Linq;
using UnityEngine;
using Xunit;

// Job 13: a mission mode built from its level data. The fight club's layout (the player's place and a
// numbered enemy marker of wave 0) is built into its data; at the side-mission marker the check
// button enters the mode, the wave spawns, and when its last enemy falls the mode ends back in
// free play.
public class ModeTests : SchoolTest
{
	[Fact]
	public void FightClubFromLevelDataRunsToItsEnd()
	{
		Saved(22, 400);
		Marker("Side1/1", E_GameMode.FightClub, 12.9f);
		StartGame();
		ComponentPlayer player = LoadSchool();
		EnemyPrefab<ComponentEnemyBoy>(E_EnemyType.SportBoy);

		var build = new GameObject("FightClub0").AddComponent<BuildFightClubData>();
		build.dataName = "FightClubData0";
		build.GroupId = new[] { 0 };
		Child(build.gameObject, "Player").transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
		var enemy = Child<SpawnPointEnemy>(build.gameObject, "0");
		enemy.EnemyType = E_EnemyType.SportBoy;
		enemy.transform.position = new Vector3(1.2f, 0, 0);
		enemy.transform.rotation = Quaternion.LookRotation(new Vector3(-1, 0, 0));
		build.BuildFlag = true;
		Play(1);
		SaveAsPrefab<FightClubData>("Mode/FightClub/Data/FightClubData0");

		UIPlaying ui = WalkOntoMarker();
		Assert.Equal(E_CheckType.Start, player.CheckType);
		Assert.Equal("[26FF40]SIDE MISSION[-]", ui.missionInfo.labelType.text);

		ui.ButtonCheck();
		Play(1);
		Assert.Equal(E_GameMode.FightClub, AppManager.Instance.ModeManager.ModeType);
		Assert.IsType<ModeFightClub>(GameManager.Instance.GameComponentMode.CurrentModeState);
		AgentHuman rival = Mission.Instance.GetActiveAgents()[1].GetComponent<AgentHuman>();
		Assert.Equal(E_EnemyType.SportBoy, rival.BlackBoard.EnemyType);
		Assert.Equal(1.2f, Vector3.Distance(rival.Position, player.transform.position), 1);

		for (int i = 0; i < 4 && rival.IsAlive; i++)
		{
			ui.ButtonBoxing();
			Play(0.7f);
		}
		Play(1);
		Assert.Equal(E_GameMode.Normal, AppManager.Instance.ModeManager.ModeType);
		Assert.IsType<ModeNormal>(GameManager.Instance.GameComponentMode.CurrentModeState);
		Assert.False(rival.gameObject.activeSelf);
	}

	// The stick to the right walks the player (facing +x) onto the marker.
	static UIPlaying WalkOntoMarker()
	{
		var ui = MonoInstance<UIPlaying>.Instance;
		UICamera.currentTouch.pos = new Vector2(Screen.width / 2 + 200, Screen.height / 2);
		ui.Joystick.gameObject.SendMessage("OnPress", true);
		Play(1.5f);
		ui.Joystick.gameObject.SendMessage("OnPress", false);
		return ui;
	}

	// Collect: the layout's first half of items is placed in order and counted on the HUD. The item
	// prefabs' pickup script is not in src (nothing else writes CollectNum), so the count it would
	// keep is set here; at the full count the mission ends, its items go and free play returns.
	[Fact]
	public void CollectFromLevelDataPlacesItemsAndEndsAtTheCount()
	{
		Saved(22, 400);
		// Resources keep the school's task prefab for the whole run: each test walks to its own spot.
		AppManager.Instance.StoreManager.playerBaseData.PlayerPos.z = 4590;
		Marker("Side1/2", E_GameMode.Collect, 42.9f);
		StartGame();
		LoadSchool();
		var build = new GameObject("Collect0").AddComponent<BuildCollectData>();
		build.dataName = "CollectData0";
		build.TaskType = E_TaskType.Order;
		build.StepData = new[] { new StepData { Type = E_StepType.MISSION } };
		Child(build.gameObject, "Player");
		for (int i = 0; i < 4; i++) Child(build.gameObject, "Item" + i).transform.position = new Vector3(3 + i, 0, 5);
		build.BuildFlag = true;
		Play(1);
		SaveAsPrefab<CollectData>("Mode/Collect/Data/CollectData0");

		UIPlaying ui = WalkOntoMarker();
		ui.ButtonCheck();
		Play(1);
		Assert.IsType<ModeCollect>(GameManager.Instance.GameComponentMode.CurrentModeState);
		Assert.Equal("Current: 0/2", ui.collectLabelInfo.text);
		Assert.True(ui.collectLabelInfo.gameObject.activeSelf);
		Assert.Equal(new[] { 3f, 4f }, new[] { "0", "1" }.Select(n => GameObject.Find(n).transform.position.x));
		Assert.Null(GameObject.Find("2"));

		AppManager.Instance.ModeManager.CollectNum = 2;
		Play(1);
		Assert.IsType<ModeNormal>(GameManager.Instance.GameComponentMode.CurrentModeState);
		Assert.Null(GameObject.Find("0"));
	}

	// Free play shows the portals after every load. A Stolen mission entered in the school loads the
	// ground, its book's scene, and resumes there with the portals hidden; once it is left, the next
	// load is free play again.
	[Fact]
	public void FreePlayShowsPortalsAfterEveryLoadAndStolenResumesInItsScene()
	{
		Saved(22);
		var data = Prefab<StolenData>("Mode/Stolen/Data/StolenData0");
		data.SceneType = E_SceneType.GROUND;
		data.Player = Child(data.gameObject, "Player");
		data.Obj = Child(data.gameObject, "Book");
		data.Obj.transform.position = new Vector3(3, 0, 0);
		StartGame();
		LoadSchool();
		Play(1);
		Assert.True(GameManager.Instance.Portal[0].gameObject.activeSelf);

		GameManager.Instance.BlackBoard.GameModeEnter(GameManager.Instance.GetGameMode(E_GameMode.Stolen));
		Play(1);
		Assert.Equal("loading", Application.loadedLevelName);
		Application.LoadLevel((int)AppManager.Instance.PortalData.type);
		LoadSchool();
		Play(1);
		Assert.IsType<ModeStolen>(GameManager.Instance.GameComponentMode.CurrentModeState);
		Assert.Equal(3, GameObject.Find("Book(Clone)").transform.position.x);
		Assert.False(GameManager.Instance.Portal[0].gameObject.activeSelf);

		GameManager.Instance.GameComponentMode.FailAction();
		Play(1);
		Application.LoadLevel((int)E_SceneType.SCHOOL);
		LoadSchool();
		Play(1);
		Assert.True(GameManager.Instance.Portal[0].gameObject.activeSelf);
	}

	// Job 17 from the school: the basketball class marker's check button enters ModeBasketball, which
	// swaps the bat in hand for fists, places the basket at the stand and freezes the player to throw.
	[Fact]
	public void BasketballClassMarkerEntersTheClassWithFists()
	{
		Saved(22, 400);
		AppManager.Instance.StoreManager.playerBaseData.PlayerPos.z = 7590;
		Marker("Class/3", E_GameMode.Basketball, 72.9f);
		var data = Prefab<BasketballData>("Mode/Basketball/Data/BasketData0");
		data.Player = Child(data.gameObject, "Player");
		data.Stand = Child(data.gameObject, "Stand");
		data.Stand.transform.position = new Vector3(5, 0, 0);
		GameObject basket = Prefab<BasketBallManager>("Mode/Basketball/Objs/Basket").gameObject;
		basket.AddComponent<BasketBallCache>();
		basket.AddComponent<BasketPlayerControl>();
		StartGame();
		ComponentPlayer player = LoadSchool();
		player.GetComponentInChildren<Animation>().AddClip(new AnimationClip { length = 0.8f }, "Basketball");
		Child(player.gameObject, "CameraBasketballPos");
		Child(player.gameObject, "CameraBasketballDir").transform.localPosition = Vector3.forward;
		var ui = MonoInstance<UIPlaying>.Instance;
		Wire(ui, "basketLabel:2");
		Wire(ui.classStart, "progress:5", "labelName");
		Wire(ui.classInfo, "progress:5", "labelName", "labelDes");
		Play(1);
		ui.ButtonUseBat();
		Play(1);
		Assert.Equal(E_WeaponType.Bat, player.Owner.WeaponsComponent.CurrentWeapon);

		WalkOntoMarker();
		Assert.Equal("BASKETBALL", ui.classInfo.labelName.text);
		ui.ButtonCheck();
		Play(2);
		Assert.IsType<ModeBasketball>(GameManager.Instance.GameComponentMode.CurrentModeState);
		Assert.Equal(E_WeaponType.Boxing, player.Owner.WeaponsComponent.CurrentWeapon);
		Assert.Equal(7.03f, GameObject.Find("Basket(Clone)").transform.position.x, 3);
		Assert.True(ui.basketObj.activeSelf);
		Assert.Equal("Shoot 5 balls", ui.aimBlackBoard.labelInfo[0].text);
		Assert.True(player.Owner.BlackBoard.IsRest);
	}
}
