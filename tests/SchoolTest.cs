using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The first scene and the school scene as their files and prefabs hold them: the kept first-scene
// objects (ShellManager with its menus, audio, minimap) and the popup prefabs it clones, the level's
// GameManager, HUD, camera and Mission, the player prefab and the NPC prefabs at Resources "Enemy/Enemy"
// + type. Objects are built inactive and woken together, as a scene load wakes them; Frames runs their Start.
public abstract class SchoolTest : GameTest
{
	// A saved game past the first-run tutorial, at main mission mainNum, with strength bought.
	protected static GameData Saved(int mainNum, int strength = 0)
	{
		GameData data = AppManager.Instance.StoreManager.gameData;
		data.IsTutorial = true;
		data.MainNum = mainNum;
		data.StrengthNum = strength;
		AppManager.Instance.StoreManager.Save();
		return data;
	}

	// A mission marker (3 m wide) for the mode in the school's task prefab, on the player's saved way at z.
	protected static void Marker(string path, E_GameMode mode, float z)
	{
		GameObject marker = Child((GameObject)Resources.Load("Task/Good/Task0"), path);
		marker.transform.position = new Vector3(-49.14f, 0, z);
		marker.transform.localScale = new Vector3(3, 3, 3);
		marker.AddComponent<InteractionMode>().Mode = mode;
		marker.AddComponent<BoxCollider>().isTrigger = true;
	}

	// Plays on for the given seconds at 30 frames a second.
	protected static void Play(float seconds)
	{
		Frames((int)Math.Round(seconds * 30), 1 / 30f);
	}

	// A child at the path below parent, made on the way.
	protected static GameObject Child(GameObject parent, string path)
	{
		Transform t = parent.transform;
		foreach (string name in path.Split('/'))
		{
			Transform c = t.Find(name);
			if (c == null) { c = new GameObject(name).transform; c.parent = t; }
			t = c;
		}
		return t.gameObject;
	}

	protected static T Child<T>(GameObject parent, string path) where T : Component
	{
		GameObject go = Child(parent, path);
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	// A prefab asset (a blank one from Resources) that holds the component T.
	protected static T Prefab<T>(string path) where T : Component
	{
		var go = (GameObject)Resources.Load(path);
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	// A popup prefab at Resources "Dialog/" + its name, where StartGame finds it: the dialog with its controller.
	protected static T Dialog<T>() where T : UIDialog
	{
		T dialog = Prefab<T>("Dialog/" + typeof(T).Name);
		dialog.controller = dialog.gameObject.AddComponent<ControlStateController>();
		return dialog;
	}

	// The query popup: its question, and the ad and no-ad faces of its offer.
	protected static DialogQuery QueryDialog()
	{
		var query = Dialog<DialogQuery>();
		Wire(query, "labelName", "labelDes", "adsObj", "unAdsObj");
		return query;
	}

	// The popup of that type opened last.
	protected static T Popup<T>() where T : Component
	{
		return ShellManager.Instance.popupsRoot.GetComponentsInChildren<T>().LastOrDefault();
	}

	// A menu of the first scene with its controller, not yet awake: StartGame puts it under ShellManager.
	protected static T Menu<T>() where T : ShellMenu
	{
		T menu = Obj(typeof(T).Name, null, false).AddComponent<T>();
		menu.mainController = menu.gameObject.AddComponent<ControlStateController>();
		return menu;
	}

	// Points the named fields of c at children of that name, as the scene wires them: a GameObject, a
	// component (the child's own, or added to it), or an array "name:count" of either.
	protected static void Wire(Component c, params string[] names)
	{
		foreach (string entry in names)
		{
			string[] part = entry.Split(':');
			FieldInfo f = c.GetType().GetField(part[0]);
			Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			Func<string, object> make = n => { GameObject g = Child(c.gameObject, n); return type == typeof(GameObject) ? g : (object)(g.GetComponent(type) ?? g.AddComponent(type)); };
			if (!f.FieldType.IsArray) { f.SetValue(c, make(part[0])); continue; }
			Array a = Array.CreateInstance(type, int.Parse(part[1]));
			for (int i = 0; i < a.Length; i++) a.SetValue(make(part[0] + i), i);
			f.SetValue(c, a);
		}
	}

	protected static GameObject[] Children(GameObject parent, string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => Child(parent, name + i)).ToArray();
	}

	// A character model: clips the controller plays, bones the weapons hang on.
	protected static void Model(GameObject character)
	{
		var anim = Child<Animation>(character, "Model");
		foreach (string clip in ("Idle Walk BoxingWalk Run RunFast AttackIdle Attack0 Attack1 Attack2 Thump Injury HitLeft HitRight Rest Jump " +
			"Death Bat SlingAim SlingShot ObjAim ObjShot Defense DefenseHit Hello Provoke Kiss DodgeLeft DodgeRight Afraid Threat").Split(' '))
			anim.AddClip(new AnimationClip { length = 0.8f }, clip);
		const string neck = "Model/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck";
		Child(character, neck + "/Bip001 Head");
		Child(character, neck + "/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/Bip001 R Finger1");
		Child(character, neck + "/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand");
		Child(character, "Target");
		Child(character, "CameraTargetPos").transform.localPosition = new Vector3(0, 2, -3);
	}

	// The first scene: ShellManager with its top bar, the menus given and the audio and minimap objects
	// kept across loads. Its Awake loads the saved scene at the end of the first frame.
	protected static ShellManager StartGame(params ShellMenu[] menus)
	{
		GameObject shell = Obj("ShellManager", null, false);
		var sm = shell.AddComponent<ShellManager>();
		Wire(sm, "UICamera", "Loading", "popupsRoot");
		var uiCam = sm.UICamera.AddComponent<Camera>();
		uiCam.orthographic = true;
		uiCam.orthographicSize = 1;
		UICamera.currentCamera = uiCam;
		foreach (FieldInfo f in typeof(ShellManager).GetFields())
			if (f.Name.StartsWith("Dialog") && f.FieldType == typeof(GameObject)) f.SetValue(sm, Resources.Load("Dialog/" + f.Name));
		var top = Child<TopMenu>(shell, "TopMenu");
		top.mainController = top.gameObject.AddComponent<ControlStateController>();
		Wire(top, "money", "gem", "backButton:2");
		sm.TopMenu = top;
		sm.AllMenu = menus.Prepend(top).ToArray();
		foreach (ShellMenu m in menus) { m.transform.parent = shell.transform; m.gameObject.SetActive(true); }
		sm.LevelData = Child<LevelData>(shell, "LevelData");
		sm.LevelData.levelScene = new E_SceneType[38];
		sm.LevelData.levelPos = new Vector3[38];
		sm.TutorialMenu = Child<TutorialMenu>(shell, "TutorialMenu");
		Wire(sm.TutorialMenu, "hand:9", "hp", "crim", "black");
		EventDelegate.Add(sm.TutorialMenu.black.AddComponent<UIButton>().onClick, sm.TutorialMenu.BlackAction);
		GameObject talk = Child(shell, "TalkMenu");
		for (int i = 0; i < 2; i++)
		{
			Child<UILabel>(talk, "Talk" + i + "/LabelInfo");
			Child<UILabel>(talk, "Talk" + i + "/LabelName");
			Children(Child(talk, "Talk" + i + "/bg"), "Npc", 8);
		}
		Child<UILabel>(talk, "Talk2/Label");
		EventDelegate.Add(Child<UIButton>(talk, "bg").onClick, sm.AddTalkDialog);
		sm.TalkMenu = talk.AddComponent<TalkMenu>();

		var audio = Obj("AudioManager", null, false).AddComponent<AudioManager>();
		audio.soundIds = (SoundIds[])Enum.GetValues(typeof(SoundIds));
		audio.audioSources = audio.soundIds.Select(_ => audio.gameObject.AddComponent<AudioSource>()).ToArray();
		foreach (AudioSource s in audio.audioSources) s.clip = new AudioClip { length = 1 };
		audio.audioSources[(int)SoundIds.BgmGame].loop = audio.audioSources[(int)SoundIds.BgmChase].loop = true;
		foreach (string group in new[] { "hitMan", "hitWoman", "hiMan", "hiWoman", "screamMan", "hey", "laughMan" })
			typeof(AudioManager).GetField(group).SetValue(audio, new[] { audio.gameObject.AddComponent<AudioSource>() });

		var map = Obj("MiniMap", null, false).AddComponent<MiniMapManager>();
		Wire(map, "mainCamera", "miniCamera", "mapArry:5", "mapTransform:5");
		map.miniCamera.AddComponent<Camera>();
		Child<LineRenderer>(map.gameObject, "Line");

		foreach (GameObject go in new[] { audio.gameObject, map.gameObject, shell }) go.SetActive(true);
		return sm;
	}

	// The school scene (level 1) on a floor, with the player, whom the game puts at the saved place.
	// Another level loaded instead is built alike, with its task root in the scene.
	protected static ComponentPlayer LoadSchool()
	{
		Frames(1);
		GameObject cam = Obj("Main Camera", null, false);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		Child<Camera>(cam, "Near");
		cam.AddComponent<GameCamera>();
		new GameObject("UIRoot3D").tag = "UIRoot3D";
		var black = Obj("BlackScreen", null, false).AddComponent<BlackScreen>();
		Wire(black, "black");

		var ui = Obj("UIPlaying", null, false).AddComponent<UIPlaying>();
		Wire(ui, "View", "Joystick", "collectLabelInfo", "slingLabelInfo", "interMid", "interRight", "interLeft", "dialogGame",
			"slingAim", "dialogText", "objUp", "arrow", "runProgress", "basketObj", "weaponSprite:3", "missionStart", "missionInfo",
			"gameStart", "gameInfo", "classStart", "classInfo", "shopInfo", "hpBlackBorad", "aimBlackBoard", "mapHand");
		ui.View.AddComponent<MyViewCtl>();
		ui.Joystick.gameObject.AddComponent<UITexture>();
		ui.Joystick.transform.localScale = Vector3.one * (2f / Screen.height);
		ui.Joystick.ThumbGO = Child<UISprite>(ui.Joystick.gameObject, "Thumb").gameObject;
		Wire(ui.dialogGame, "ButtonArry:" + Enum.GetValues(typeof(E_ButtonType)).Length);
		GameObject drink = ui.dialogGame.ButtonArry[(int)E_ButtonType.Drink];
		Child<UILabel>(drink, "Label");
		Children(drink, "drink", 2);
		Child(drink, "Sprite");
		Wire(ui.arrow.AddComponent<TargetLabelPicPos>(), "label");
		Wire(ui.missionStart, "labelType", "labelName", "medal:3");
		Wire(ui.missionInfo, "labelType", "labelName", "labelInfo", "medal:3", "bg:2", "labelReward:5", "rewardImg:3", "rewardObj");
		Wire(ui.hpBlackBorad, "playerSprite", "HpSprite", "AlarmSprite", "MainSprite");
		ui.hpBlackBorad.HpSprite.gameObject.AddComponent<TweenPosition>();
		ui.hpBlackBorad.AlarmSprite.gameObject.AddComponent<TweenPosition>();
		Wire(ui.aimBlackBoard, "Bg:4", "Target:3", "Check:3", "labelInfo:3", "protectName", "protectProgress", "protectObj", "backButton");

		GameObject mission = Obj("Mission", null, false);
		mission.AddComponent<Mission>();
		Wire(Prefab<HPProgress>("Object/HPProgress"), "Attack", "Defense", "Normal", "Info", "uiSlider");
		Prefab<ProjectileBoxing>("Projectile/" + E_ProjectileType.Boxing);
		for (int i = 0; i < 12; i++) Child((GameObject)Resources.Load("Data/CollectionItem"), "Weapon" + i / 4 + "/Level" + i % 4);
		GameObject gm = Obj("GameManager", null, false);
		gm.AddComponent<GameManager>();
		gm.AddComponent<GameComponentMode>().Type = E_SceneType.SCHOOL;
		gm.AddComponent<GameComponentCreateObj>();
		gm.AddComponent<GameComponentCreateAI>();
		gm.AddComponent<GameComponentFightClub>();
		gm.AddComponent<GameComponentPolice>();
		Child(gm, "Portal0").AddComponent<InteractionEnterScene>();
		if (Application.loadedLevel != 1) Child(gm, "Task");

		var floor = new GameObject("Floor").AddComponent<BoxCollider>();
		floor.size = new Vector3(200, 1, 200);
		floor.transform.position = new Vector3(0, -0.5f, 0);

		GameObject player = Obj("Player", null, false);
		Model(player);
		player.layer = LayerMask.NameToLayer("Player");
		player.AddComponent<ComponentPlayer>();
		player.AddComponent<ComponentSensors>();
		player.GetComponent<CharacterController>().center = Vector3.up;
		foreach (GameObject go in new[] { cam, black.gameObject, ui.gameObject, mission, gm, player })
			go.SetActive(true);
		return player.GetComponent<ComponentPlayer>();
	}

	// The school on a game saved at main mission 22, with the prefab of the NPC type, half a second on.
	protected static ComponentPlayer SchoolWith<C>(E_EnemyType type) where C : ComponentEnemy
	{
		Saved(22);
		StartGame();
		ComponentPlayer player = LoadSchool();
		EnemyPrefab<C>(type);
		Play(0.5f);
		return player;
	}

	// The NPC prefab at Resources "Enemy/Enemy" + type, with the enemy component C.
	protected static void EnemyPrefab<C>(E_EnemyType type) where C : ComponentEnemy
	{
		var prefab = (GameObject)Resources.Load("Enemy/Enemy" + (int)type);
		if (prefab.GetComponent<C>() != null) return;
		Model(prefab);
		prefab.AddComponent<C>();
		prefab.AddComponent<ComponentSensors>();
		prefab.AddComponent<ComponentWeapons>();
		prefab.AddComponent<Rigidbody>();
		Child<BoxCollider>(prefab, "Body");
		Child<SkinnedMeshRenderer>(prefab, "Model/Mesh");
	}

	// Saves what a level-data builder (Build*Data) made into the prefab at path, as the editor does.
	protected static void SaveAsPrefab<T>(string path) where T : Component
	{
		T built = GameObject.Find(path.Substring(path.LastIndexOf('/') + 1)).GetComponent<T>(), prefab = Prefab<T>(path);
		foreach (FieldInfo f in typeof(T).GetFields()) f.SetValue(prefab, f.GetValue(built));
	}

	// A spawn point of the scene for the NPC type, at position facing the way given, with the sight
	// range the NPC starts with (none: it has noticed nothing).
	protected static SpawnPointEnemy SpawnPoint(E_EnemyType type, Vector3 position, Vector3 forward, float sight)
	{
		var spawn = new GameObject("Spawn" + type).AddComponent<SpawnPointEnemy>();
		spawn.EnemyType = type;
		spawn.InitSightFov = sight > 0 ? 120 : 0;
		spawn.InitSightRange = sight;
		spawn.transform.position = position;
		spawn.transform.rotation = Quaternion.LookRotation(forward);
		return spawn;
	}
}
