/*
 * Runs one scene's gameplay setup and per-frame upkeep as a single instance that destroys any
 * duplicate. Awake reads the task, shop, game-station and portal objects out of the child
 * hierarchy into arrays, then uses saved progress to show or hide tasks and to spawn uncollected
 * weapon pickups. Start places the player at a portal, at the hospital or at the saved position,
 * and snaps the camera to it. Update drives the first-launch loading and ad flow, saves the
 * player's position every few seconds and points the guide arrow at the current main task. Other
 * callers use it to spawn enemies from the mission cache and to build configured game modes.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {
	/// <summary>
	/// Set by the first Awake; any later GameManager destroys its own GameObject and stops there.
	/// </summary>
	public static GameManager Instance;
	protected GameBlackBoard m_BlackBoard;
	protected GameComponentCreateObj m_GameComponentCreateObj = null;
	protected GameComponentMode m_GameComponentMode = null;
	protected GameComponentCreateAI m_GameComponentCreateAI = null;
	protected GameComponentAttack m_GameComponentAttack = null;
	[System.NonSerialized]
	public List<AgentHuman> AttackAIList;
	[System.NonSerialized]
	public InteractionEnterScene[] Portal;
	[System.NonSerialized]
	public InteractionMode[] MainTask;
	[System.NonSerialized]
	public InteractionMode[] SideTask;
	[System.NonSerialized]
	public InteractionMode[] ClassTask;
	[System.NonSerialized]
	public InteracitonEnterGame[] GameStation;
	[System.NonSerialized]
	public InteractionEnterShop[] ShopStation;
	
	Vector3 HospitalPos = new Vector3(20,2,30);
	Quaternion HospitalRot = Quaternion.Euler(0,90,0);
	
	[System.NonSerialized]
	public E_GameMode GameMode;
	[System.NonSerialized]
	public int LevelNum;

	public GameObject DeathBoxPrefab;
	
	/// <summary>
	/// Spawn point created in Awake on its own "NPCTALK" object and shared by the two later
	/// SpawnEnemy overloads, which move it and overwrite its enemy type on every call.
	/// </summary>
	private SpawnPointEnemy talkNpc;
	/// <summary>
	/// Indexed [weapon type 0..2][collect index]. Only allocated by InitCollect when quality is
	/// above Low and MainNum has reached UnLockCollect; otherwise it stays null.
	/// </summary>
	private GameObject[][] CollectWeapon;
	private GameObject[] CollectPrefab;
	private GameObject CollectRoot;
	/// <summary>
	/// Starts above the 5-second interval, so the first Update in Normal mode saves the position at
	/// once.
	/// </summary>
	float storePositionTime = 100;
	
	public GameComponentCreateObj GameComponentCreateObj
	{
		get
		{
			return m_GameComponentCreateObj;
		}
	}

	public GameComponentMode GameComponentMode
	{
		get
		{
			return m_GameComponentMode;
		}
	}

	public GameComponentCreateAI GameComponentCreateAI
	{
		get
		{
			return m_GameComponentCreateAI;
		}
	}

	public GameComponentAttack GameComponentAttack
	{
		get
		{
			return m_GameComponentAttack;
		}
	}

	/// <summary>
	/// Created lazily on first access, passing this manager to the blackboard.
	/// </summary>
	public GameBlackBoard BlackBoard {
		get
		{
			if (m_BlackBoard == null) {
				m_BlackBoard = new GameBlackBoard(this);
			}
			return m_BlackBoard;
		}
	}	
	
	/// <summary>
	/// The lookup arrays are filled before HidePortal, InitTask and InitCollect run, because those
	/// methods read them.
	/// </summary>
	void Awake()
	{
		if(Instance == null)
		{
			Instance = this;
		}
		else
		{
			Destroy(gameObject);
			return;
		}
		
		AttackAIList = new List<AgentHuman>();
		
		MainTask = new InteractionMode[GlobeData.MainNumLen];
		SideTask = new InteractionMode[GlobeData.SideNumLen];
		ClassTask = new InteractionMode[GlobeData.ClassNumLen];
		int ChildCount;
		GameObject TaskRoot = null;
		// The school scene gets its task hierarchy from a prefab picked by quality level and
		// parents it under this object, so it counts as a child just like the "Task" child the
		// other scenes already have.
		if(Application.loadedLevel == (int)E_SceneType.SCHOOL)
		{
			if(QualityManager.CurrentQuality == Quality.Low)
			{
				GameObject TaskPrefab = (GameObject)Resources.Load("Task/Bad/Task0");
				TaskRoot = Instantiate(TaskPrefab);
				TaskRoot.transform.parent=transform;
			}
			else
			{
			GameObject TaskPrefab = (GameObject)Resources.Load("Task/Good/Task0");
				TaskRoot = Instantiate(TaskPrefab);
				TaskRoot.transform.parent=transform;
			}
		}
		else
			TaskRoot = transform.Find("Task").gameObject;
		Transform TaskTransform = TaskRoot.transform;
		if(TaskTransform!=null)
		{
			for(int i=0;i<TaskTransform.childCount;i++)
			{
				// Each group's children carry a number that Utils.GetStrNum reads out. Main names
				// are 1-based and are decremented; Class names are used as the index directly.
				if(TaskTransform.GetChild(i).name.StartsWith("Main"))
				{
					ChildCount = TaskTransform.GetChild(i).childCount;
					for(int j=0;j<ChildCount;j++)
					{
						int taskIndex = Utils.GetStrNum(TaskTransform.GetChild(i).GetChild(j).name);
						taskIndex--;
						MainTask[taskIndex]=TaskTransform.GetChild(i).GetChild(j).GetComponent<InteractionMode>();
					}
				}
				else if(TaskTransform.GetChild(i).name.StartsWith("Class"))
				{
					ChildCount = TaskTransform.GetChild(i).childCount;
					for(int j=0;j<ChildCount;j++)
					{
						int taskIndex = Utils.GetStrNum(TaskTransform.GetChild(i).GetChild(j).name);
						ClassTask[taskIndex]=TaskTransform.GetChild(i).GetChild(j).GetComponent<InteractionMode>();
					}
				}
				else if(TaskTransform.GetChild(i).name.StartsWith("Side"))
				{
					// The Side group's own number and each child's number are combined by
					// Utils.GetSideNum, then decremented to give a flat 0-based index into
					// SideTask.
					int numSide= Utils.GetStrNum(TaskTransform.GetChild(i).name);
					ChildCount = TaskTransform.GetChild(i).childCount;
					for(int j=0;j<ChildCount;j++)
					{
						int taskIndex = Utils.GetStrNum(TaskTransform.GetChild(i).GetChild(j).name);
						taskIndex = Utils.GetSideNum(numSide, taskIndex);
						taskIndex--;
						SideTask[taskIndex] = TaskTransform.GetChild(i).GetChild(j).GetComponent<InteractionMode>();
					}
				}
				else if(TaskTransform.GetChild(i).name.StartsWith("Shop"))
				{
					ChildCount = TaskTransform.GetChild(i).childCount;
					// Shop and game-station arrays are sized to their group and keep the hierarchy
					// order.
					ShopStation = new InteractionEnterShop[ChildCount];
					for(int j=0;j<ChildCount;j++)
					{
						ShopStation[j] = TaskTransform.GetChild(i).GetChild(j).GetComponent<InteractionEnterShop>();
					}
				}				
				else if(TaskTransform.GetChild(i).name.StartsWith("Game"))
				{
					ChildCount = TaskTransform.GetChild(i).childCount;
					GameStation = new InteracitonEnterGame[ChildCount];
					for(int j=0;j<ChildCount;j++)
					{
						GameStation[j] = TaskTransform.GetChild(i).GetChild(j).GetComponent<InteracitonEnterGame>();
					}
				}
			}
		}
		// Every child except the task root is taken as a portal named Portal0, Portal1 and so on.
		// For example, five children including the task root give Portal0 to Portal3.
		ChildCount = transform.childCount;
		if(TaskTransform!=null)
			ChildCount--;
		Portal = new InteractionEnterScene[ChildCount];
		for(int i=0;i<ChildCount;i++)
		{
			Portal[i]=transform.Find("Portal"+i).GetComponent<InteractionEnterScene>();
		}
		
		if(QualityManager.CurrentQuality == Quality.Low)
		{
			HidePortal();
		}
		
		InitTask();
		InitCollect();
		
		PrefabPreAwake();
		
		// Above Low quality, the scene-specific Wujian object is loaded and statically batched for
		// the school, ground and classroom scenes.
		if((int)QualityManager.CurrentQuality > (int)Quality.Low)
		{
			if(Application.loadedLevel == (int)E_SceneType.SCHOOL)
			{
				GameObject WuJian = (GameObject)Instantiate(Resources.Load("Object/Wujian0"));
				StaticBatchingUtility.Combine(WuJian);
			}
			if(Application.loadedLevel == (int)E_SceneType.GROUND)
			{
				GameObject WuJian = (GameObject)Instantiate(Resources.Load("Object/Wujian1"));
				StaticBatchingUtility.Combine(WuJian);
			}
			if(Application.loadedLevel == (int)E_SceneType.CLASSROOM)
			{
				GameObject WuJian = (GameObject)Instantiate(Resources.Load("Object/Wujian2"));
				StaticBatchingUtility.Combine(WuJian);
			}
		}
		
		GameObject go = new GameObject();
		go.name = "NPCTALK";
		talkNpc = go.AddComponent<SpawnPointEnemy>();
		
		// Replaces any value assigned in the Inspector with the Resources prefab.
		DeathBoxPrefab = Resources.Load("Object/DeathBox") as GameObject;
	}
	
	/// <summary>
	/// Random.Range(0,100) returns 0 to 99, so values 0 to 39 drop a box, a 40% chance. The box is
	/// placed on the ground below pos.
	/// </summary>
	public void GenDeathBox(Vector3 pos)
	{
		if(Random.Range(0,100) < 40)
		{
			GameObject Death = Instantiate(DeathBoxPrefab) as GameObject;
			Death.transform.position = CollisionUtils.GetGroundedPos(pos);
		}
	}
	
	/// <summary>
	/// Returns the non-null station nearest the player. The strict comparison keeps the first of
	/// any tied entries, so distances 12, 5, 5 select index 1.
	/// </summary>
	public Vector3 GetGamePos()
	{
		int count = GameStation.Length;
		float dis = 100000;
		int index = 0;
		float tempDis = 0;
		for(int i=0;i<count;i++)
		{
			if(GameStation[i]!=null)
			{
				tempDis = Vector3.Distance(Player.Instance.Owner.Transform.position, GameStation[i].transform.position);
				if(dis>tempDis)
				{
					dis=tempDis;
					index=i;
				}
			}
		}
		return GameStation[index].transform.position;
	}
	
	/// <summary>
	/// Uses the same nearest-station search as GetGamePos, applied to the shop stations.
	/// </summary>
	public Vector3 GetShopPos()
	{
		int count = ShopStation.Length;
		float dis = 100000;
		int index = 0;
		float tempDis = 0;
		for(int i=0;i<count;i++)
		{
			if(ShopStation[i]!=null)
			{
				tempDis = Vector3.Distance(Player.Instance.Owner.Transform.position, ShopStation[i].transform.position);
				if(dis>tempDis)
				{
					dis=tempDis;
					index=i;
				}
			}
		}
		
		return ShopStation[index].transform.position;
	}
	
	/// <summary>
	/// Deactivates every main and side task and the first four class tasks.
	/// </summary>
	public void HideAllTask(){
		for(int i=0;i<GlobeData.MainNumLen;i++)
		{
			if(MainTask[i]!=null)
				MainTask[i].gameObject.SetActiveRecursively(false);
		}
		for(int i=0;i<GlobeData.SideNumLen;i++)
		{
			if(SideTask[i]!=null)
				SideTask[i].gameObject.SetActiveRecursively(false);
		}
		for(int i=0;i<4;i++)
		{
			if(ClassTask[i]!=null)
				ClassTask[i].gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Outside Normal mode the list comes back empty. Side missions sit at offset 20 in MissionData
	/// and LevelData, so side i reads entry i+20.
	/// </summary>
	public List<Vector3> GetSidePosArry(){
		List<Vector3> result = new List<Vector3>();
		int mainNum = AppManager.Instance.StoreManager.gameData.MainNum;
		if(AppManager.Instance.ModeManager.ModeType != E_GameMode.Normal)
			return result;
		for(int i=0;i<GlobeData.SideNumLen;i++)
		{
			if(AppManager.Instance.StoreManager.gameData.MissionData[i+20].completeNum != 0)
				continue;
			// Only uncompleted side missions in the school or ground scene are listed. Each one
			// also needs the unlock level of its tier: indices below SideStepNum[0] need
			// MainLockNum[0], and so on. Indices at or past SideStepNum[3] are never added.
			if((ShellManager.Instance.LevelData.levelScene[i+20]== E_SceneType.SCHOOL) || (ShellManager.Instance.LevelData.levelScene[i+20]== E_SceneType.GROUND))
			{
				if(i<GlobeData.SideStepNum[0])
				{
					if(mainNum>=GlobeData.MainLockNum[0])
					{
						result.Add(ShellManager.Instance.LevelData.levelPos[i+20]);
					}
				}
				else if(i<GlobeData.SideStepNum[1])
				{
					if(mainNum>=GlobeData.MainLockNum[1])
					{
						result.Add(ShellManager.Instance.LevelData.levelPos[i+20]);
					}
				}
				else if(i<GlobeData.SideStepNum[2])
				{
					if(mainNum>=GlobeData.MainLockNum[2])
					{
						result.Add(ShellManager.Instance.LevelData.levelPos[i+20]);
					}
				}
				else if(i<GlobeData.SideStepNum[3])
				{
					if(mainNum>=GlobeData.MainLockNum[3])
					{
						result.Add(ShellManager.Instance.LevelData.levelPos[i+20]);
					}
				}
			}
		}
		return result;
	}
	
	public void HidePortal()
	{
		for(int i=0;i<Portal.Length;i++)
		{
			Portal[i].gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// On Low quality this returns early, so the portals hidden in Awake stay hidden.
	/// </summary>
	public void ShowPortal()
	{
		if(QualityManager.CurrentQuality== Quality.Low)
			return;
		for(int i=0;i<Portal.Length;i++)
		{
			Portal[i].gameObject.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// Does nothing if InitCollect never allocated CollectWeapon.
	/// </summary>
	private void DestoryCollectObj(int type)
	{
		if(CollectWeapon!=null)
		{
			for(int i=0;i<CollectWeapon[type].Length;i++)
			{
				if(CollectWeapon[type][i]!=null)
				Destroy(CollectWeapon[type][i]);
			}
		}
	}
	
	/// <summary>
	/// CollectRoot is a loaded prefab used only as layout data and is not instantiated. Its first
	/// three children are type groups, each holding four scene groups.
	/// </summary>
	public void GenCollectObj(int type)
	{
		// A scene group matches when its number equals the loaded scene index minus one. For
		// example, scene 2 uses the group numbered 1.
		int groupLevel = Application.loadedLevel-1;
		for(int i=0;i<3;i++)
		{
			if(Utils.GetStrNum(CollectRoot.transform.GetChild(i).name)==type)
			{
				for(int j=0;j<4;j++)
				{
					if(groupLevel == Utils.GetStrNum(CollectRoot.transform.GetChild(i).GetChild(j).name))
					{
						Transform CR = CollectRoot.transform.GetChild(i).GetChild(j);
						int pointCount = CR.childCount;
						for(int k=0;k<pointCount;k++)
						{
							// Point names are 1-based. Only points whose WeaponCollect flag is
							// still false get a pickup, and the pickup is told its type and index.
							int MIndex = Utils.GetStrNum(CR.GetChild(k).name)-1;
							if(AppManager.Instance.StoreManager.gameData.WeaponCollect[type][MIndex] == false)
							{
								CollectWeapon[type][MIndex]=Instantiate(CollectPrefab[type]) as GameObject;
								CollectWeapon[type][MIndex].transform.parent=transform;
								CollectWeapon[type][MIndex].transform.position = CR.GetChild(k).transform.position;
								CollectWeapon[type][MIndex].GetComponent<InteractionObjectCollectWeapon>().Set(type, MIndex);
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Uses the same weapon flags as InitCollect, inverted. Once a type's flag is set, that type's
	/// pickups are removed here and are no longer spawned on the next load.
	/// </summary>
	public void DestoryCollect()
	{
		if(AppManager.Instance.StoreManager.gameData.WeaponFlag[GlobeData.GlovesStartNum+3])
		{
			DestoryCollectObj(0);
		}
		if(AppManager.Instance.StoreManager.gameData.WeaponFlag[GlobeData.BatStartNum+4])
		{
			DestoryCollectObj(1);
		}
		if(AppManager.Instance.StoreManager.gameData.WeaponFlag[GlobeData.SlingStartNum+4])
		{
			DestoryCollectObj(2);
		}
	}
	
	public void InitCollect()
	{
		
		if(QualityManager.CurrentQuality == Quality.Low)
			return;
		if(AppManager.Instance.StoreManager.gameData.MainNum<GlobeData.UnLockCollect)
		{
			return;
		}
		// Arrays and prefabs must exist before GenCollectObj runs, because it writes into
		// CollectWeapon and instantiates from CollectPrefab.
		CollectWeapon = new GameObject[3][];
		for(int i=0;i<3;i++)
		{
			CollectWeapon[i] = new GameObject[GlobeData.WeaponCollectNum];
		}
		CollectRoot = Resources.Load("Data/CollectionItem") as GameObject;
		CollectPrefab = new GameObject[3];
		for(int i=0;i<3;i++)
		{
			CollectPrefab[i] = Resources.Load("Object/InventoryCollect"+i) as GameObject;
		}
		if(!AppManager.Instance.StoreManager.gameData.WeaponFlag[GlobeData.GlovesStartNum+3])
		{
			GenCollectObj(0);
		}
		if(!AppManager.Instance.StoreManager.gameData.WeaponFlag[GlobeData.BatStartNum+4])
		{
			GenCollectObj(1);
		}
		if(!AppManager.Instance.StoreManager.gameData.WeaponFlag[GlobeData.SlingStartNum+4])
		{
			GenCollectObj(2);
		}
	}
	
	public void InitTask()
	{
		
		// Every mode other than Normal hides all task markers.
		if(AppManager.Instance.ModeManager.ModeType != E_GameMode.Normal)
		{
			for(int i=0;i<GlobeData.MainNumLen;i++)
			{
				if(MainTask[i]!=null)
					MainTask[i].gameObject.SetActiveRecursively(false);
			}
			for(int i=0;i<GlobeData.SideNumLen;i++)
			{
				if(SideTask[i]!=null)
					SideTask[i].gameObject.SetActiveRecursively(false);
			}
			for(int i=0;i<GlobeData.ClassNumLen;i++)
			{
				if(ClassTask[i]!=null)
					ClassTask[i].gameObject.SetActiveRecursively(false);
			}
		}else{
			int class_num ;
			for(int i=0;i<GlobeData.ClassNumLen;i++)
			{
				class_num = AppManager.Instance.StoreManager.gameData.ClassNum[i];
				// A class count of 5 or more always shows the class task. Below 5, the count
				// indexes ClassLockNum, and the task is shown only once MainNum reaches that
				// value.
				if(class_num>=5)
				{
					if(ClassTask[i]!=null)
						ClassTask[i].gameObject.SetActiveRecursively(true);
				}
				else if(AppManager.Instance.StoreManager.gameData.MainNum>=GlobeData.ClassLockNum[class_num])
				{
					if(ClassTask[i]!=null)
						ClassTask[i].gameObject.SetActiveRecursively(true);
				}
				else
				{
					if(ClassTask[i]!=null)
						ClassTask[i].gameObject.SetActiveRecursively(false);
				}
			}
			for(int i=0;i<GlobeData.MainNumLen;i++)
			{
				if(MainTask[i]!=null)
				{
					// Only the main task at index MainNum is shown.
					if(AppManager.Instance.StoreManager.gameData.MainNum == i)
					{
						MainTask[i].gameObject.SetActiveRecursively(true);
					}
					else
					{
						MainTask[i].gameObject.SetActiveRecursively(false);
					}
				}
			}
			for(int i=0;i<GlobeData.SideNumLen;i++)
			{
				if(SideTask[i]!=null)
				{
					// Side tasks unlock in bands: indices 0-4 at MainNum 6, 5-9 at 10, 10-13 at 14
					// and 14-17 at 18. With MainNum 12, sides 0-9 are shown and 10-17 hidden.
					// Indices 18 and up are left as they are.
					if( i < 5){
						if( AppManager.Instance.StoreManager.gameData.MainNum >= 6){
							SideTask[i].gameObject.SetActiveRecursively(true);
						}else{
							SideTask[i].gameObject.SetActiveRecursively(false);
						}
					}else if( i < 10){
						if( AppManager.Instance.StoreManager.gameData.MainNum >= 10){
							SideTask[i].gameObject.SetActiveRecursively(true);
						}else{
							SideTask[i].gameObject.SetActiveRecursively(false);
						}
					}else if( i < 14){
						if( AppManager.Instance.StoreManager.gameData.MainNum >= 14){
							SideTask[i].gameObject.SetActiveRecursively(true);
						}else{
							SideTask[i].gameObject.SetActiveRecursively(false);
						}
					}else if( i < 18){
						if( AppManager.Instance.StoreManager.gameData.MainNum >= 18){
							SideTask[i].gameObject.SetActiveRecursively(true);
						}else{
							SideTask[i].gameObject.SetActiveRecursively(false);
						}
					}
				}
			}
		}
	}
	
	void Start () {
		BlackScreen.instance.TurnOnScreen();
		MonoInstance<UIPlaying>.Instance.RefreshCamera();
		Init();		
	}
	
	void Init()
	{	
		// Portal id -1 means arrival after death: the player goes to the hospital point and the
		// death info is shown. Any other id selects that portal. Either way, the new spot is saved
		// at once.
		if(AppManager.Instance.PortalData!=null)
		{
			if(AppManager.Instance.PortalData.id == -1)
			{
				MonoInstance<UIPlaying>.Instance.aimBlackBoard.ShowDeathInfo();
				SetPlayerPos(HospitalPos,HospitalRot);
			}else{
				SetPlayerPos(AppManager.Instance.PortalData.id);
			}
			SavePosition();
		}
		else
		{
			SetPlayerPos(AppManager.Instance.StoreManager.playerBaseData.PlayerPos, AppManager.Instance.StoreManager.playerBaseData.PlayerRot);
		}
		// Snaps the camera onto the player so the first frame does not start from the camera's old
		// position.
		GameCamera.Instance.CameraTransform.position = Player.Instance.Owner.Transform.position;
		GameCamera.Instance.CameraTransform.rotation = Player.Instance.Owner.Transform.rotation;
		
		ShellManager.Instance.Init();
	}
	
	int hideFakeNum = 0;
	int changeSceneAds = 0;

	void Update()
	{
		// During first launch this counts frames. Once at least 30 frames have passed and Platform
		// reports no time left, it ends the fake loading and shows an ad. It sets changeSceneAds
		// to 100 so the later scene-change ad is skipped, and returns early so nothing else in
		// Update runs meanwhile.
		if(GlobeData.isFirst){
			hideFakeNum ++;
			changeSceneAds = 100;
			if(Platform.GetTimeLeft() <= 0 && hideFakeNum >= 30){
				GlobeData.isFirst = false;
				Platform.HideFakeLoading();
				Platform.ShowFullScreenSmall();
				if(!GlobeData.isFirstInstallShowDaily && Platform.GetBonusCount() != -1){
					ShellManager.Instance.ShowDialogDailyBonus();
				}
			}
			return;
		}
		
		// Thirty frames after the scene loads, if settingData.rate is set, this schedules the next
		// ad time and shows an ad.
		if(changeSceneAds < 30){
			changeSceneAds ++;
			if(changeSceneAds == 30 && AppManager.Instance.StoreManager.settingData.rate == true){
			AppManager.Instance.AdsTime = Time.timeSinceLevelLoad + GlobeData.adsTime;
				Platform.ShowFullScreenSmall();
			}
		}
		
		if(AppManager.Instance.ModeManager.ModeType == E_GameMode.Normal && AppManager.Instance.StoreManager.gameData.MainNum<=22)
		{
			storePositionTime += Time.deltaTime;
			if(storePositionTime>5f){
				storePositionTime = 0;
				SavePosition();
			}
			// The guide arrow and mini UI only follow main tasks 1 to 21, given the outer
			// MainNum<=22 check.
			if(AppManager.Instance.StoreManager.gameData.MainNum != 22 && AppManager.Instance.StoreManager.gameData.MainNum > 0){
				mainPos = GetMainPos();
				MonoInstance<UIPlaying>.Instance.SetArrow(mainPos);
				MonoInstance<UIPlaying>.Instance.SetMiniUI(mainPos);
			}
		}
	}

	/// <summary>
	/// The component getters return null until this runs; Awake calls it after InitCollect.
	/// </summary>
	public void PrefabPreAwake()
	{
		m_GameComponentCreateObj = GetComponent<GameComponentCreateObj>();
		m_GameComponentMode = GetComponent<GameComponentMode>();
		m_GameComponentCreateAI = GetComponent<GameComponentCreateAI>();
		m_GameComponentAttack = GetComponent<GameComponentAttack>();
	}
	
	public GameMode GetGameMode(E_GameMode type, int levelNum = 0)
	{
		// The mode object comes from the factory, and its LevelNum and data prefab are then filled
		// in by subtype. For example, Collect with levelNum 3 loads
		// "Mode/Collect/Data/CollectData3". Biology and Tutorial ignore levelNum, and Game,
		// Chemistry and English get no data.
		GameMode gm = GameModeFactory.Create(type);
		if(gm is GameModeCollect)
		{
			(gm as GameModeCollect).LevelNum = levelNum;
			(gm as GameModeCollect).Data = (Resources.Load("Mode/Collect/Data/CollectData"+levelNum) as GameObject).GetComponent<CollectData>();
		}else if(gm is GameModeMove)
		{
			(gm as GameModeMove).LevelNum = levelNum;
			(gm as GameModeMove).Data = (Resources.Load("Mode/Move/Data/MoveData"+levelNum) as GameObject).GetComponent<MoveData>();
		}else if(gm is GameModeStolen)
		{
			(gm as GameModeStolen).LevelNum = levelNum;
			(gm as GameModeStolen).Data = (Resources.Load("Mode/Stolen/Data/StolenData"+levelNum) as GameObject).GetComponent<StolenData>();
		}else if(gm is GameModeRun)
		{
			(gm as GameModeRun).LevelNum = levelNum;
			(gm as GameModeRun).Data = (Resources.Load("Mode/Run/Data/RunData"+levelNum) as GameObject).GetComponent<RunData>();
		}else if(gm is GameModeGame)
		{
		}else if(gm is GameModeBasketball)
		{
			(gm as GameModeBasketball).LevelNum = levelNum;
			(gm as GameModeBasketball).Data = (Resources.Load("Mode/Basketball/Data/BasketData"+levelNum) as GameObject).GetComponent<BasketballData>();
		}else if(gm is GameModeChemistry)
		{

		}else if(gm is GameModeBiology)
		{
			(gm as GameModeBiology).LevelNum = 0;
			(gm as GameModeBiology).Data= (Resources.Load("Mode/NpcData/NpcData0") as GameObject).GetComponent<NpcData>();
		}else if(gm is GameModeEnglish)
		{
		}else if(gm is GameModeSling)
		{
			(gm as GameModeSling).LevelNum = levelNum;
			(gm as GameModeSling).Data= (Resources.Load("Mode/Sling/Data/SlingData"+levelNum) as GameObject).GetComponent<SlingData>();
		}else if(gm is GameModeAttack)
		{
			(gm as GameModeAttack).LevelNum = levelNum;
			(gm as GameModeAttack).Data= (Resources.Load("Mode/Attack/Data/AttackData"+levelNum) as GameObject).GetComponent<AttackData>();
			// Attack level 20 clears IsChangeScene and marks its data IsSpical.
			if(levelNum == 20)
			{	
				AppManager.Instance.ModeManager.IsChangeScene=false;
				(gm as GameModeAttack).Data.IsSpical = true;
			}
		}else if(gm is GameModeFightClub)
		{
			(gm as GameModeFightClub).LevelNum = levelNum;
			(gm as GameModeFightClub).Data= (Resources.Load("Mode/FightClub/Data/FightClubData"+levelNum) as GameObject).GetComponent<FightClubData>();
		}else if(gm is GameModeTalk)
		{
			(gm as GameModeTalk).Data = (Resources.Load("Mode/TalkData") as GameObject).GetComponent<TalkData>();
		}else if(gm is GameModeTutorial)
		{
			(gm as GameModeTutorial).Data = (Resources.Load("Mode/NpcData/NpcData1") as GameObject).GetComponent<NpcData>();
		}
		else
				{
			// Unrecognised modes are logged but still returned.
			Debug.Log("No Data!!!");
		}
		return gm;
	}
	
	/// <summary>
	/// Returns without saving while gameData.IsTutorial is false, and also skips when the player is
	/// inactive or airborne. Rotation is not stored while the player is in aim view. Scene, gender
	/// and health are written along with the position before StoreManager persists them.
	/// </summary>
	private void SavePosition()
	{	
		if(!AppManager.Instance.StoreManager.gameData.IsTutorial)
		{
			return;
		}
		
		if(Player.Instance.gameObject.active && Player.Instance.Owner.CharacterController.isGrounded)
		{
			AppManager.Instance.StoreManager.playerBaseData.PlayerPos.SetVector(Player.Instance.Owner.Transform.position);
			if(!Player.Instance.Owner.BlackBoard.IsAimView)
			{
				AppManager.Instance.StoreManager.playerBaseData.PlayerRot.SetVector(Player.Instance.Owner.Transform.eulerAngles);
			}
			AppManager.Instance.StoreManager.playerBaseData.Type = (E_SceneType)Application.loadedLevel;
			AppManager.Instance.StoreManager.playerBaseData.IsWoman = AppManager.Instance.isWoman;
			AppManager.Instance.StoreManager.playerBaseData.Heath = (int)Player.Instance.Owner.BlackBoard.Health;
			AppManager.Instance.StoreManager.SavePositon();
		}
	}
	
	/// <summary>
	/// Stored values are hundredths, and y is raised by 0.5. For example, (2000,200,3000) becomes
	/// (20, 2.5, 30).
	/// </summary>
	public void SetPlayerPos(MyVector3 pos, MyVector3 rot)
	{
		SetPlayerPos( new Vector3(pos.x/100.0f,pos.y/100.0f+0.5f,pos.z/100.0f),Quaternion.Euler(rot.x/100.0f,rot.y/100.0f,rot.z/100.0f));
	}

	public void SetPlayerPos(int id)
	{
		SetPlayerPos(Portal[id].transform.position, Portal[id].transform.rotation);
	}
	
	/// <summary>
	/// Zeroes the player's speed and aligns the desired rotation with the new facing.
	/// </summary>
	public void SetPlayerPos(Vector3 pos, Quaternion rot)
	{
		Player.Instance.Owner.BlackBoard.Speed = 0;
		Player.Instance.Owner.Transform.position = pos;
		Player.Instance.Owner.Transform.rotation = rot;
		Player.Instance.Owner.BlackBoard.Desires.Rotation.SetLookRotation(Player.Instance.Owner.Transform.forward);
	}
	
	/// <summary>
	/// Returns null for always-alive points and for points with EnemyType None. Sling points pick a
	/// random type from 0 to 9. Run points get one retry after ReturnAgent. On success the point is
	/// marked IsProduce and the agent receives "Activate" with it.
	/// </summary>
	public GameObject SpawnEnemy(SpawnPointEnemy spawnpoint)
	{
		if(spawnpoint.IsAlwaysAlive)
			return null;
		if(spawnpoint.EnemyType != E_EnemyType.None)
		{
			if(spawnpoint.InitState == SpawnPointEnemy.E_InitState.Sling)
				spawnpoint.EnemyType = (E_EnemyType)Random.Range(0,10);
			// Spawn an enemy
			GameObject go = Mission.Instance.GetAgendFromCache(spawnpoint.EnemyType);
			
			if(go == null && spawnpoint.InitState == SpawnPointEnemy.E_InitState.Run){
				Mission.Instance.ReturnAgent(spawnpoint.EnemyType);
				go = Mission.Instance.GetAgendFromCache(spawnpoint.EnemyType);
			}				
			
			if(go == null) {
				Debug.LogError(name + " No enemy in cache " + spawnpoint.EnemyType + " on " + spawnpoint.name);
				return null;
			}						
			spawnpoint.IsProduce = true;
			go.SendMessage("Activate", spawnpoint);
			
			return go;
		}
		return null;
	}
	
	/// <summary>
	/// If the cache is empty, the agent of that type is returned and the spawn retried once. A
	/// spawned talker gets zero sight, no NavMeshAgent and a kinematic rigidbody, and is placed at
	/// pos/rot again after activation.
	/// </summary>
	public GameObject SpawnEnemy(int talkId, Vector3 pos, Quaternion rot)
	{
		E_EnemyType talkType = AppManager.Instance.StorageManager.GetTalkType(talkId);
		talkNpc.transform.position = pos;
		talkNpc.transform.rotation = rot;
		talkNpc.EnemyType = talkType;
		GameObject go = SpawnEnemy(talkNpc);
		if(go == null)
		{
			Mission.Instance.ReturnAgent(talkType);
			go = SpawnEnemy(talkNpc);
		}
		if(go != null)
		{
			go.GetComponent<AgentHuman>().BlackBoard.IsTalk = true;
			go.GetComponent<AgentHuman>().BlackBoard.SightFov = 0;
			go.GetComponent<AgentHuman>().BlackBoard.SightRange = 0;
			
			go.GetComponent<NavMeshAgent>().enabled = false;
			go.GetComponent<Rigidbody>().isKinematic = true;
			go.transform.position = pos;
			go.transform.rotation = rot;
		}
		return go;
	}
	
	/// <summary>
	/// Clears IsAlwaysAlive on the shared point, because the base overload returns null for such
	/// points. Unlike the talkId overload, it keeps the agent's sight and navigation.
	/// </summary>
	public GameObject SpawnEnemy(Vector3 pos, Quaternion rot, E_EnemyType Type)
	{
		if(talkNpc.IsAlwaysAlive)
			talkNpc.IsAlwaysAlive = false;
		talkNpc.transform.position = pos;
		talkNpc.transform.rotation = rot;
		talkNpc.EnemyType = Type;
		GameObject go = SpawnEnemy(talkNpc);
		if(go!=null)
		{
			go.GetComponent<AgentHuman>().BlackBoard.IsTalk = true;
		}
		return go;
	}
	
	/// <summary>
	/// Latest guide target, refreshed each Update while the arrow is active.
	/// </summary>
	Vector3 mainPos;
	public Vector3 GetMainPos()
	{
		// MainNum 0 has no target. MainNum 1 targets the school; from 2 onward, the scene is
		// levelScene[MainNum-2], so MainNum 5 reads entry 3. Unlisted scene types also return
		// zero.
		if(AppManager.Instance.StoreManager.gameData.MainNum==0)
		{
			return Vector3.zero;
		}
		int sceneType = (int)E_SceneType.SCHOOL;
		if(AppManager.Instance.StoreManager.gameData.MainNum>=2)
		{
			sceneType = (int)ShellManager.Instance.LevelData.levelScene[AppManager.Instance.StoreManager.gameData.MainNum-2];
		}
		// When the target scene is loaded, the marker itself is the goal. Otherwise the arrow
		// points at the portal leading there. From the school that is Portal3 for the classroom;
		// everything else uses Portal0.
		if(sceneType == Application.loadedLevel)
		{
			return MainTask[AppManager.Instance.StoreManager.gameData.MainNum].transform.position;
		}
		else if(sceneType == (int)E_SceneType.SCHOOL)
		{
			return Portal[0].transform.position;
		}else if(sceneType == (int)E_SceneType.GROUND)
		{
			return Portal[0].transform.position;
		}else if(sceneType == (int)E_SceneType.CLASSROOM)
		{
			if(Application.loadedLevel == (int)E_SceneType.SCHOOL)
			{
				return Portal[3].transform.position;
			}
			else{
				return Portal[0].transform.position;
			}
		}
		
		return Vector3.zero;
	}
}
