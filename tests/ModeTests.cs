using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// A mission mode built from its level data. The fight club's layout (the player's place and a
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

		UIPlaying ui = WalkRight();
		Assert.Equal(E_CheckType.Start, player.CheckType);
		Assert.Equal("[26FF40]SIDE MISSION[-]", ui.missionInfo.labelType.text);
		GameObject check = ui.dialogGame.ButtonArry[(int)E_ButtonType.Check];
		Assert.True(check.activeSelf);
		WalkRight();
		Assert.False(ui.missionInfo.gameObject.activeSelf);
		Assert.False(check.activeSelf);
		Assert.Equal(E_CheckType.None, player.CheckType);
		WalkRight(-200);
		Assert.True(check.activeSelf);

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

	// A fight club of two waves failed during the first: free play spawns no later wave.
	[Fact]
	public void FightClubLeftMidWaveSpawnsNoLaterWave()
	{
		StartMode<BuildFightClubData, FightClubData>(E_GameMode.FightClub, build =>
		{
			build.GroupId = new[] { 0, 1 };
			Jocks(build.gameObject, 2);
		});
		Assert.IsType<ModeFightClub>(GameManager.Instance.GameComponentMode.CurrentModeState);
		Assert.Equal(2, Mission.Instance.GetActiveAgents().Count);
		GameManager.Instance.GameComponentMode.FailAction();
		Play(3);
		Assert.IsType<ModeNormal>(GameManager.Instance.GameComponentMode.CurrentModeState);
		Assert.Single(Mission.Instance.GetActiveAgents());
	}

	// A mission's jock spawn points, count of them, 5 m east of its origin and 2 m apart, and the jock's prefab.
	static void Jocks(GameObject build, int count)
	{
		EnemyPrefab<ComponentEnemyBoy>(E_EnemyType.SportBoy);
		for (int i = 0; i < count; i++)
		{
			var enemy = Child<SpawnPointEnemy>(build, i.ToString());
			enemy.EnemyType = E_EnemyType.SportBoy;
			enemy.transform.position = new Vector3(5, 0, 2 * i);
		}
	}

	// An attack mission of the type from level data, with an enemy of each group id given.
	static UIPlaying StartAttack(E_AttackDataType type, params int[] groups)
	{
		return StartMode<BuildAttackData, AttackData>(E_GameMode.Attack, build =>
		{
			GameManager.Instance.gameObject.AddComponent<GameComponentAttack>();
			build.AttackType = type;
			build.GroupId = groups;
			Jocks(build.gameObject, groups.Length);
		});
	}

	// An attack mission of one or two waves, failed as its first wave falls: in free play no later
	// wave spawns and the mission's delayed end does not come.
	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	public void AttackLeftAsAWaveFallsSpawnsAndEndsNothingLater(int waves)
	{
		StartAttack(E_AttackDataType.KillAll, new[] { 0, 1 }.Take(waves).ToArray());
		Assert.IsType<ModeAttack>(GameManager.Instance.GameComponentMode.CurrentModeState);
		AgentHuman rival = Mission.Instance.GetActiveAgents()[1].GetComponent<AgentHuman>();
		rival.BlackBoard.Health = 1;
		rival.OnProjectileDone(Player.Instance.Owner);
		while (Mission.Instance.GetActiveAgents().Count > 1) Frames(1);
		Frames(1);
		GameManager.Instance.GameComponentMode.FailAction();
		Play(3);
		Assert.IsType<ModeNormal>(GameManager.Instance.GameComponentMode.CurrentModeState);
		Assert.Single(Mission.Instance.GetActiveAgents());
		Assert.False(AppManager.Instance.ModeManager.GameIsOver);
	}

	// The goal to take down no one but the target is checked before any takedown and after the boss's.
	[Fact]
	public void AttackNoOtherTakedownGoalIsMetBeforeAndAfterTheBossFalls()
	{
		UIPlaying ui = StartAttack(E_AttackDataType.KillBoss, 0);
		Prefab<AttackData>("Mode/Attack/Data/AttackData0").TargetData = new[] { new TargetData { Type = E_TargetType.AttackNoTakeDownOther } };
		Play(0.5f);
		Assert.True(ui.aimBlackBoard.Check[0].activeSelf);
		AgentHuman boss = Mission.Instance.GetActiveAgents()[1].GetComponent<AgentHuman>();
		boss.BlackBoard.Health = 1;
		boss.OnProjectileDone(Player.Instance.Owner);
		Play(0.5f);
		Assert.Equal(1, AppManager.Instance.ModeManager.AttackNum);
		Assert.True(ui.aimBlackBoard.Check[0].activeSelf);
	}

	// The stick to the right walks the player (facing +x) 4 m along -z: onto the marker, or over
	// what lies on that way; to the left (x < 0) back along +z.
	static UIPlaying WalkRight(int x = 200)
	{
		var ui = MonoInstance<UIPlaying>.Instance;
		UICamera.currentTouch.pos = new Vector2(Screen.width / 2 + x, Screen.height / 2);
		ui.Joystick.gameObject.SendMessage("OnPress", true);
		Play(1.5f);
		ui.Joystick.gameObject.SendMessage("OnPress", false);
		return ui;
	}

	// A mode entered at a side-mission marker from the level data that its builder B makes of the
	// children lay adds (its one step the mission), saved as the data prefab D, as the editor does.
	static UIPlaying StartMode<B, D>(E_GameMode mode, Action<B> lay) where B : BuildDataBase where D : Component
	{
		Saved(22, 400);
		Marker("Side1/2", mode, 12.9f);
		StartGame();
		LoadSchool();
		var build = new GameObject(mode + "0").AddComponent<B>();
		build.dataName = mode + "Data0";
		build.StepData = new[] { new StepData { Type = E_StepType.MISSION } };
		Child(build.gameObject, "Player").transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
		lay(build);
		build.BuildFlag = true;
		Play(1);
		SaveAsPrefab<D>("Mode/" + mode + "/Data/" + build.dataName);
		UIPlaying ui = WalkRight();
		ui.ButtonCheck();
		Play(1);
		return ui;
	}

	// An object prefab the player walks into: a trigger with its script.
	static void TriggerPrefab<T>(string path) where T : Component
	{
		Prefab<T>(path).gameObject.AddComponent<BoxCollider>().isTrigger = true;
	}

	// Collect: the layout's first half of items is placed in order and counted on the HUD as the
	// player walks onto them; at the full count the mission ends and free play returns, also with
	// an empty step list (what an unfilled list in a scene holds).
	[Fact]
	public void CollectFromLevelDataPlacesItemsAndEndsAtTheCount()
	{
		TriggerPrefab<CollectObj>("Mode/Collect/Objs/ZaWu34");
		UIPlaying ui = StartMode<BuildCollectData, CollectData>(E_GameMode.Collect, build =>
		{
			build.TaskType = E_TaskType.Order;
			build.StepData = new StepData[0];
			for (int i = 0; i < 4; i++) Child(build.gameObject, "Item" + i).transform.position = new Vector3(0, 0, -1 - i);
		});
		Assert.IsType<ModeCollect>(GameManager.Instance.GameComponentMode.CurrentModeState);
		Assert.Equal("Current: 0/2", ui.collectLabelInfo.text);
		Assert.True(ui.collectLabelInfo.gameObject.activeSelf);
		Assert.Equal(new[] { -1f, -2f }, new[] { "0", "1" }.Select(n => GameObject.Find(n).transform.position.z));
		Assert.Null(GameObject.Find("2"));

		WalkRight();
		Assert.Equal(new[] { true, true }, AppManager.Instance.ModeManager.CollectFlag);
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

	// Run: a bar at each of the run NPC's route points, shown two at a time; the player passes them
	// in order and at the last one the mission ends.
	[Fact]
	public void RunFromLevelDataEndsAtTheLastBar()
	{
		EnemyPrefab<ComponentEnemyBoy>(E_EnemyType.SportBoy);
		TriggerPrefab<RunObj>("Mode/Run/Objs/Bar");
		UIPlaying ui = StartMode<BuildRunData, RunData>(E_GameMode.Run, build =>
		{
			Wire(MonoInstance<UIPlaying>.Instance, "spriteRunProgress");
			var npc = Child<SpawnPointEnemy>(build.gameObject, "Enemy");
			npc.EnemyType = E_EnemyType.SportBoy;
			npc.InitState = SpawnPointEnemy.E_InitState.Run;
			npc.transform.position = new Vector3(3, 0, 0);
			npc.Route = Child<PatrolRoute>(npc.gameObject, "Route");
			npc.Route.list = new List<PatrolPoint>();
			for (int i = 0; i < 3; i++)
			{
				npc.Route.list.Add(Child<PatrolPoint>(npc.Route.gameObject, "P" + i));
				npc.Route.list[i].transform.position = new Vector3(0, 0, -1 - 1.2f * i);
			}
		});
		Assert.IsType<ModeRun>(GameManager.Instance.GameComponentMode.CurrentModeState);
		Assert.Equal(new[] { true, true, false }, GameManager.Instance.GameComponentCreateObj.Objs.Select(bar => bar.activeSelf));
		ui.ButtonSpeed();
		WalkRight();
		Play(1);
		Assert.IsType<ModeNormal>(GameManager.Instance.GameComponentMode.CurrentModeState);
	}

	// Stolen: the player takes the book; back in the school the mission moves past its first step,
	// its last, and ends.
	[Fact]
	public void StolenFromLevelDataEndsOnceTheBookIsTaken()
	{
		TriggerPrefab<StolenObj>("Mode/Stolen/Objs/Book");
		StartMode<BuildStolenData, StolenData>(E_GameMode.Stolen, build =>
		{
			build.SceneType = E_SceneType.SCHOOL;
			Child(build.gameObject, "Book").transform.position = new Vector3(0, 0, -2);
		});
		Assert.IsType<ModeStolen>(GameManager.Instance.GameComponentMode.CurrentModeState);
		WalkRight();
		Assert.Null(GameObject.Find("Book(Clone)"));

		// Back through the portal: the school loads again.
		Application.LoadLevel((int)E_SceneType.SCHOOL);
		LoadSchool();
		Play(1);
		Assert.IsType<ModeNormal>(GameManager.Instance.GameComponentMode.CurrentModeState);
	}

	// Sling: in aim view the player fires the shot button once ahead, where no one walks, then
	// drags the view onto a marked NPC on the lane at the right before each shot, until ten hits
	// end the side mission; the hit rate counts every shot.
	[Fact]
	public void SlingFromLevelDataEndsAtTheHitGoal()
	{
		// NPCs of the ten types a sling spawn draws, with a body a shot strikes.
		for (int t = 0; t < 10; t++)
		{
			EnemyPrefab<ComponentEnemyBoy>((E_EnemyType)t);
			((GameObject)Resources.Load("Enemy/Enemy" + t)).AddComponent<BoxCollider>().center = Vector3.up;
		}
		var npc = Prefab<SpawnPointEnemy>("Mode/Sling/Objs/SlingNpc");
		npc.EnemyType = E_EnemyType.SmartBoy;
		npc.InitState = SpawnPointEnemy.E_InitState.Sling;
		Prefab<ProjectileSling>("Projectile/" + E_ProjectileType.Sling);
		UIPlaying ui = StartMode<BuildSlingData, SlingData>(E_GameMode.Sling, build =>
		{
			// The sling view's camera marks on the player.
			Child(Player.Instance.gameObject, "CameraSlingPos");
			Child(Player.Instance.gameObject, "CameraSlingDir").transform.localPosition = Vector3.forward;
			for (int i = 0; i < 4; i++) Child(build.gameObject, i.ToString()).transform.position = new Vector3(3 * i - 3, 0, -4);
		});
		Assert.IsType<ModeSling>(GameManager.Instance.GameComponentMode.CurrentModeState);
		AgentHuman player = Player.Instance.Owner;
		GameObject shot = ui.dialogGame.ButtonArry[(int)E_ButtonType.Shot];
		shot.AddComponent<AttackAim>();
		int shots = 0;
		for (int i = 0; i < 200 && GameManager.Instance.GameComponentMode.CurrentModeState is ModeSling; i++)
		{
			AgentHuman target = Mission.Instance.GetActiveAgents().Select(a => a.GetComponent<AgentHuman>()).FirstOrDefault(a => a.BlackBoard.IsSlingNpc);
			if (shots == 0 || target != null)
			{
				shot.SendMessage("OnPress", true);
				if (shots++ > 0)
				{
					// The drag turns the view 0.2 degrees a pixel; the body turns after the view.
					float yaw = Quaternion.LookRotation(target.Position - player.Position).eulerAngles.y - player.BlackBoard.Desires.Rotation.eulerAngles.y;
					ui.View.SendMessage("OnDrag", new Vector2(((yaw + 540) % 360 - 180) / 0.2f, 0));
				}
				Play(0.3f);
				shot.SendMessage("OnPress", false);
			}
			Play(1);
		}
		Assert.IsType<ModeNormal>(GameManager.Instance.GameComponentMode.CurrentModeState);
		Assert.Equal(1000f / shots, AppManager.Instance.ModeManager.SlingRatio);
	}

	// Rule, in the school: the basketball class marker's check button enters ModeBasketball,
	// which swaps the bat in hand for fists, places the basket at the stand and freezes the player to throw.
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

		WalkRight();
		Assert.Equal("BASKETBALL", ui.classInfo.labelName.text);
		ui.ButtonCheck();
		Play(2);
		Assert.IsType<ModeBasketball>(GameManager.Instance.GameComponentMode.CurrentModeState);
		Assert.Equal(E_WeaponType.Boxing, player.Owner.WeaponsComponent.CurrentWeapon);
		Assert.Equal(7.03f, GameObject.Find("Basket(Clone)").transform.position.x, 3);
		Assert.True(ui.basketObj.activeSelf);
		Assert.True(player.Owner.BlackBoard.IsRest);
	}

	// The class start prompt names the nearest class marker, and the next one as the player comes nearer to it.
	[Fact]
	public void ClassPromptFollowsTheNearestClassMarker()
	{
		Saved(22);
		Marker("Class/0", E_GameMode.Chemistry, 12.9f);
		Marker("Class/1", E_GameMode.Biology, 6.9f);
		StartGame();
		ComponentPlayer player = LoadSchool();
		var ui = MonoInstance<UIPlaying>.Instance;
		Wire(ui.classStart, "progress:5", "labelName");
		Play(1);
		Assert.Equal("CHEMISTRY 1", ui.classStart.labelName.text);

		player.transform.position = new Vector3(-49.14f, 0, 4.9f);
		Play(1);
		Assert.True(ui.classStart.gameObject.activeSelf);
		Assert.Equal("BIOLOGY 1", ui.classStart.labelName.text);
	}
}
