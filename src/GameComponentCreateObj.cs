/*
 * Builds and tears down scene objects, player placement and dialogs for each game mode as
 * GameComponent reports mode start, scene readiness and mode exit. HandleModeStart runs each
 * mode's setup with isFirst true, which resets shared ModeManager counters or sends the player
 * through the loading scene. HandleModeScene rebuilds the move and stolen objects with isFirst
 * false once a scene is loaded. Spawned objects share the Objs array, which ResetObjs destroys on
 * exit. UpdateRunObj, GetCollectObj, ShowBuyPoint and Update read Objs and expect the matching
 * mode's setup to have filled it.
 */
using System;
using UnityEngine;

public class GameComponentCreateObj : GameComponent
{
    /// <summary>
    /// Objects of the current mode. A slot can be null where an item was already collected or the
    /// loaded scene did not match.
    /// </summary>
    public GameObject[] Objs;
    /// <summary>
    /// Item count of the current collect or move setup.
    /// </summary>
    private int lenNum;
    private GameObject Prefab;
    /// <summary>
    /// 标记是否为逃跑关卡
    /// </summary>
    private bool isRunMode = false;
   

    public GameComponentCreateObj()
    {
    }

    public override void HandleModeScene(GameMode mode)
    {
        base.HandleModeScene(mode);

        // Only move and stolen modes rebuild here, with isFirst false, so the player position and
        // the ModeManager counters set on start are kept.
        if (mode is GameModeMove)
        {
            CreateMoveObj(((GameModeMove)mode).Data, false);
        }
        else if (mode is GameModeStolen)
        {
            CreateStolenObj(((GameModeStolen)mode).Data, false);
        }
    }
    /// <summary>
    /// 离开关卡的时候就做清理工作
    /// </summary>
    /// <param name="mode"></param>
    public override void HandleModeLeave(GameMode mode)
    {    
        // Modes whose start fills Objs reset it, while the game, chemistry, biology and English
        // modes restore the rest flag and camera instead. Sling, attack, fight club and talk have
        // no branch, so leaving them does nothing here.
        if (mode is GameModeStolen)
        {
            ResetObjs();
        }
        else if (mode is GameModeCollect)
        {
            ResetObjs();
        }
        else if (mode is GameModeMove)
        {
            ResetObjs();
        }
        else if (mode is GameModeRun)
        {
            ResetObjs();
            // Update tests isRunMode before reading Objs.Length, so clearing it keeps Update away
            // from the array ResetObjs has just set to null.
            isRunMode = false;
        }
        else if (mode is GameModeGame)
        {
            GameLeave();
        }
        else if (mode is GameModeBasketball)
        {
            ResetObjs();
            Player.Instance.Owner.EndBasketball();
        }
        else if (mode is GameModeChemistry)
        {
            ChemistryLeave();
        }
        else if (mode is GameModeBiology)
        {
            BiologyLeave();
        }
        else if (mode is GameModeEnglish)
        {
            EnglishLeave();
        }
    }

    public override void HandleModeEnter(GameMode mode)
    {
    }

    public override void HandleModeStart(GameMode mode)//只执行一遍的代码量
    {
        if (mode is GameModeCollect)
        {
            CreateCollectObj(((GameModeCollect)mode).Data, true);
        }
        else if (mode is GameModeMove)
        {
            CreateMoveObj(((GameModeMove)mode).Data, true);
        }
        else if (mode is GameModeStolen)
        {
            CreateStolenObj(((GameModeStolen)mode).Data, true);
        }
        else if (mode is GameModeRun)
        {
            CreateRunObj(((GameModeRun)mode).Data, true);
        }
        else if (mode is GameModeGame)
        {
            CreateGame();
        }
        else if (mode is GameModeBasketball)
        {
            CreateBasketballObj(((GameModeBasketball)mode).Data);
        }
        else if (mode is GameModeChemistry)
        {
            CreateChemistry(mode.LevelNum);
        }
        else if (mode is GameModeBiology)
        {
            CreateBiology();
        }
        else if (mode is GameModeEnglish)
        {
            CreateEnglish(mode.LevelNum);
        }
        else if (mode is GameModeSling)
        {
            CreateSling(((GameModeSling)mode).Data);
        }
        else if (mode is GameModeAttack)
        {
            CreateAttack(((GameModeAttack)mode).Data);
        }
        else if (mode is GameModeFightClub)
        {
            CreateFightClub(((GameModeFightClub)mode).Data);
        }
        else if (mode is GameModeTalk)
        {
            CreateTalk(((GameModeTalk)mode).Data, true);
        }
    }

    public override void InitNormal()
    {
    }

    void ResetObjs()
    {
        if (Objs != null)
        {
            for (int i = 0; i < Objs.Length; i++)
            {
                if (Objs[i] != null)
                {
                    Destroy(Objs[i]);
                }
            }
            // After this, Objs is null until the next setup that fills it, so UpdateRunObj,
            // GetCollectObj and ShowBuyPoint must only run while a mode's objects exist.
            Objs = null;
        }
    }

    #region talk
    void CreateTalk(TalkData Data, bool isFirst = true)
    {
        // On the first call the target scene is recorded in PortalData and the loading scene is
        // loaded. Calls with isFirst false do nothing, and HandleModeScene never calls this
        // method.
        if (isFirst)
        {
            AppManager.Instance.PortalData = new PortalData();
            AppManager.Instance.PortalData.type = Data.SceneType;
            AppManager.Instance.PortalData.id = 0;
            ShellManager.Instance.ShowLoading();
            Application.LoadLevel("loading");
            return;
        }
    }
    #endregion

    #region Obj的移动
    void CreateMoveObj(MoveData Data, bool isFirst = true)
    {
        // randomIndex is picked before the isFirst check, but it is stored as MoveRandom only on
        // the first call, and the item is placed at MoveRandom on every call.
        lenNum = Data.Objs.Length;
        // Range with int bounds excludes lenNum, so with 5 entries the index falls between 0 and
        // 4.
        int randomIndex = UnityEngine.Random.Range(0, lenNum);
        if (isFirst)
        {
            Manager.SetPlayerPos(Data.Player.transform.position, Data.Player.transform.rotation);
            AppManager.Instance.ModeManager.MissionTime = 0;//初始化一下时间
            AppManager.Instance.ModeManager.MoveNum = 0;
            AppManager.Instance.ModeManager.MoveRandom = randomIndex;
            AppManager.Instance.ModeManager.MoveSceneId = (int)Data.SceneType;//跳转场景后要保证Obj与NPC在同一场景才能激活obj物体
        }
        // BUY places one Point marker at NpcPos[3] and hides it until ShowBuyPoint activates it.
        if (Data.MoveType == E_MoveModeType.BUY)
        {
            Prefab = Resources.Load("Mode/Move/Objs/Point") as GameObject;
            Objs = new GameObject[1];
            Objs[0] = Instantiate(Prefab) as GameObject;
            Objs[0].transform.position = Data.NpcPos[3].transform.position;
            Objs[0].SetActiveRecursively(false);
        }
        else if (Data.MoveType == E_MoveModeType.GAIN)
        {
            // MoveNum is reset to 0 on start and raised by CreateMoveNpc, so a value of 1 means
            // the NPCs have been spawned once. In that case the Point marker is placed at
            // NpcPos[3] and left active.
            if (AppManager.Instance.ModeManager.MoveNum == 1)
            {
                Prefab = Resources.Load("Mode/Move/Objs/Point") as GameObject;
                Objs = new GameObject[1];
                Objs[0] = Instantiate(Prefab) as GameObject;
                Objs[0].transform.position = Data.NpcPos[3].transform.position;
            }
            else
            {
                switch (Data.ObjType)
                {
                    case E_MoveObjType.ZaWu23:
                        Prefab = Resources.Load("Mode/Move/Objs/ZaWu23") as GameObject;
                        break;
                    case E_MoveObjType.YingLiao_001:
                        Prefab = Resources.Load("Mode/Move/Objs/YingLiao_001") as GameObject;
                        break;
                    case E_MoveObjType.Book_005:
                        Prefab = Resources.Load("Mode/Move/Objs/Book_005") as GameObject;
                        break;
                }
                if (Data.MoveType == E_MoveModeType.GAIN)
                {
                    // Objs always gets one slot, but that slot stays null when the loaded level is
                    // not MoveSceneId; ResetObjs skips null slots.
                    Objs = new GameObject[1];
                    if (AppManager.Instance.ModeManager.MoveSceneId == Application.loadedLevel)//如果跳转的目标场景是当前场景才产生物体
                    {
                        Objs[0] = Instantiate(Prefab) as GameObject;
                        // The item goes to the index stored as MoveRandom on start, so rebuilding
                        // after a scene load puts it at the same point.
                        Objs[0].transform.position = Data.Objs[AppManager.Instance.ModeManager.MoveRandom].transform.position;
                        Objs[0].transform.rotation = Data.Objs[AppManager.Instance.ModeManager.MoveRandom].transform.rotation;
                    }
                }
            }
        }
    }
    #endregion
    void CreateCollectObj(CollectData Data, bool isFirst = true)
    {
        // lenNum comes from the data rather than Data.Objs.Length, so there can be fewer items
        // than spawn points.
        lenNum = Data.lenNum;
        Objs = new GameObject[lenNum];
        if (isFirst)
        {
            Manager.SetPlayerPos(Data.Player.transform.position, Data.Player.transform.rotation);
            // CollectFlag has one entry per item slot and starts all false.
            AppManager.Instance.ModeManager.CollectFlag = new bool[lenNum];
        }
        switch (Data.ObjType)
        {
            case E_CollectObjType.ZaWu34:
                Prefab = Resources.Load("Mode/Collect/Objs/ZaWu34") as GameObject;
                break;
            case E_CollectObjType.GanLanQiu:
                Prefab = Resources.Load("Mode/Collect/Objs/GanLanQiu") as GameObject;
                break;
        }
        if (Data.TaskType == E_TaskType.Order)
        {
            // Order mode puts item i at Data.Objs[i], so Data.Objs needs at least lenNum entries.
            for (int i = 0; i < lenNum; i++)
            {
                if (AppManager.Instance.ModeManager.CollectFlag[i])
                {
                    continue;
                }
                Objs[i] = Instantiate(Prefab) as GameObject;
                Objs[i].transform.rotation = Data.Objs[i].transform.rotation;
                Objs[i].transform.position = Data.Objs[i].transform.position;
                // Each object is named with its slot number, the same index used for CollectFlag
                // and CollectRandom.
                Objs[i].name = i.ToString();
            }
        }
        else//不按序号，随机收集
        {
            if (isFirst)
            {
                // The loop below is a partial shuffle that picks lenNum distinct spawn indices.
                // Example with 4 points and lenNum 2: list is [0,1,2,3]. Draw r=1 to pick 1, then
                // move the last entry in, giving [0,3,2,3]. Next, r is drawn from 0 to 2; r=2
                // picks 2. The result is [1,2]. lenNum must not exceed Data.Objs.Length, so every
                // draw still has a candidate left.
                AppManager.Instance.ModeManager.CollectRandom = new int[lenNum];
                int[] list = new int[Data.Objs.Length];
                for (int i = 0; i < Data.Objs.Length; i++)
                {
                    list[i] = i;
                }
                for (int i = 0; i < lenNum; i++)
                {
                    int r = UnityEngine.Random.Range(0, Data.Objs.Length - i);
                    AppManager.Instance.ModeManager.CollectRandom[i] = list[r];
                    list[r] = list[Data.Objs.Length - i - 1];
                }
            }
            for (int i = 0; i < lenNum; i++)
            {
                int pointIndex = AppManager.Instance.ModeManager.CollectRandom[i];
                // Slots already flagged as collected are left null.
                if (AppManager.Instance.ModeManager.CollectFlag[i])
                {
                    continue;
                }
                Objs[i] = Instantiate(Prefab) as GameObject;
                Objs[i].transform.rotation = Data.Objs[pointIndex].transform.rotation;
                Objs[i].transform.position = Data.Objs[pointIndex].transform.position;
                Objs[i].name = i.ToString();
            }
        }
    }
    void CreateStolenObj(StolenData Data, bool isFirst = true)
    {
        if (isFirst)
        {
            AppManager.Instance.ModeManager.MissionTime = 0;//初始化一下时间
            // MissionTime is reset on every first call. StolenNum is reset only when the player is
            // not yet in Data.SceneType, in which case the loading scene is started and no object
            // is built until HandleModeScene calls again.
            if (Application.loadedLevel != (int)Data.SceneType)
            {
                AppManager.Instance.ModeManager.StolenNum = 0;//初始化一下数目
                AppManager.Instance.PortalData = new PortalData();
                AppManager.Instance.PortalData.type = Data.SceneType;
                AppManager.Instance.PortalData.id = 0;
                ShellManager.Instance.ShowLoading();
                Application.LoadLevel("loading");
                return;
            }
        }
        // The player is moved to Data.Player only while StolenNum is 0.
        if (AppManager.Instance.ModeManager.StolenNum == 0)
        {
            Manager.SetPlayerPos(Data.Player.transform.position, Data.Player.transform.rotation);
        }
        switch (Data.ObjType)
        {
            case E_StolenObjType.Book:
                Prefab = Resources.Load("Mode/Stolen/Objs/Book") as GameObject;
                break;
        }
        Objs = new GameObject[1];
        // For a woman player the book appears only in the level numbered one below Data.SceneType;
        // otherwise only in Data.SceneType itself. In any other scene Objs[0] stays null.
        if (AppManager.Instance.isWoman)
        {
            if ((int)Data.SceneType - 1 == Application.loadedLevel)
            {
                Objs[0] = Instantiate(Prefab) as GameObject;
                Objs[0].transform.rotation = Data.Obj.transform.rotation;
                Objs[0].transform.position = Data.Obj.transform.position;
            }
        }
        else
        {
            if (Application.loadedLevel == (int)Data.SceneType)
            {
                Objs[0] = Instantiate(Prefab) as GameObject;
                Objs[0].transform.rotation = Data.Obj.transform.rotation;
                Objs[0].transform.position = Data.Obj.transform.position;
            }
        }
    }
    public void UpdateRunObj()
    {
        // RunNum indexes the next bar to reach, and reaching Objs.Length means every bar has been
        // passed.
        int runNum = AppManager.Instance.ModeManager.RunNum;
        if (runNum == Objs.Length)
        {
            return;
        }
        if (runNum == 0)
        {
            MonoInstance<UIPlaying>.Instance.ShowArrow();
        }
        // The current bar and the one after it are shown; with 3 bars, RunNum 1 shows bars 1 and
        // 2, and RunNum 2 shows only bar 2.
        Objs[runNum].SetActiveRecursively(true);
        if (runNum + 1 < Objs.Length)
        {
            Objs[runNum + 1].SetActiveRecursively(true);
        }
    }
    void CreateRunObj(RunData Data, bool isFirst = true)
    {
        // isRunMode lets Update steer the arrow, and it stays true until the run mode is left.
        isRunMode = true;
        if (isFirst)
        {
            Manager.SetPlayerPos(Data.Player.transform.position, Data.Player.transform.rotation);
        }
        Prefab = Resources.Load("Mode/Run/Objs/Bar") as GameObject;
        // One hidden Bar is created per patrol point of the run enemy, in patrol order and at that
        // point's pose. UpdateRunObj reveals them.
        int len = Data.Enemy.PatrolPoints.Count;
        Objs = new GameObject[len];
        for (int i = 0; i < len; i++)
        {
            Objs[i] = Instantiate(Prefab) as GameObject;
            Objs[i].transform.rotation = Data.Enemy.PatrolPoints[i].transform.rotation;
            Objs[i].transform.position = Data.Enemy.PatrolPoints[i].transform.position;
            Objs[i].SetActiveRecursively(false);
        }
    }
    #region 购买出物体

    #region boat

    /// <summary>
    /// Puts the player at rest, clears GameIsOver and hides the main camera before the car dialogs
    /// are shown; GameLeave reverses the rest flag and the camera.
    /// </summary>
    public void CreateGame()
    {
        Player.Instance.Owner.BlackBoard.IsRest = true;
        AppManager.Instance.ModeManager.GameIsOver = false;
        GameCamera.Instance.HideMainCamera();

        ShellManager.Instance.ShowDialogRocketCar();
        ShellManager.Instance.ShowDialogCarTutorial();
    }

    /// <summary>
    /// Clears the rest flag, shows the main camera again and refreshes the playing UI camera.
    /// </summary>
    public void GameLeave()
    {
        Player.Instance.Owner.BlackBoard.IsRest = false;
        GameCamera.Instance.ShowMainCamera();
        MonoInstance<UIPlaying>.Instance.RefreshCamera();
    }
    #endregion

    #region basketball
    void CreateBasketballObj(BasketballData Data)
    {
        Manager.SetPlayerPos(Data.Player.transform.position, Data.Player.transform.rotation);
        Player.Instance.Owner.StartBasketBall();
        Prefab = Resources.Load("Mode/Basketball/Objs/Basket") as GameObject;
        Objs = new GameObject[1];
        Objs[0] = Instantiate(Prefab) as GameObject;
        // The basket takes the stand's rotation turned by Euler(270, 270, 0). Its offset is
        // basketPos0 in SCHOOL and basketPos1 elsewhere, and the two offsets differ only in
        // swapped x and z.
        Objs[0].transform.rotation = Data.Stand.transform.rotation * Quaternion.Euler(270, 270, 0);
        if (Application.loadedLevel == (int)E_SceneType.SCHOOL)
        {
            Objs[0].transform.position = Data.Stand.transform.position + basketPos0;
        }
        else
        {
            Objs[0].transform.position = Data.Stand.transform.position + basketPos1;
        }
        // The basket's BasketBallManager receives the mode data.
        Objs[0].GetComponent<BasketBallManager>().BasketballData = Data;
    }
    /// <summary>
    /// Offsets added to the stand's world position to place the basket.
    /// </summary>
    private Vector3 basketPos0 = new Vector3(2.03f, 3.7f, -0.01f);
    private Vector3 basketPos1 = new Vector3(-0.01f, 3.7f, 2.03f);
    #endregion

    #region chemistry
    /// <summary>
    /// Same rest, camera and dialog sequence as CreateGame, with the level number passed to the
    /// dialog.
    /// </summary>
    void CreateChemistry(int levelNum)
    {
        Player.Instance.Owner.BlackBoard.IsRest = true;
        AppManager.Instance.ModeManager.GameIsOver = false;
        GameCamera.Instance.HideMainCamera();
        ShellManager.Instance.ShowDialogChemistry(levelNum);
        ShellManager.Instance.ShowDialogChemistryTutorial();
    }
    /// <summary>
    /// Restores the rest flag and the camera that CreateChemistry changed.
    /// </summary>
    void ChemistryLeave()
    {
        Player.Instance.Owner.BlackBoard.IsRest = false;
        GameCamera.Instance.ShowMainCamera();
        MonoInstance<UIPlaying>.Instance.RefreshCamera();
    }
    #endregion

    #region biology
    /// <summary>
    /// Same rest, camera and dialog sequence as CreateGame.
    /// </summary>
    void CreateBiology()
    {
        Player.Instance.Owner.BlackBoard.IsRest = true;
        AppManager.Instance.ModeManager.GameIsOver = false;
        GameCamera.Instance.HideMainCamera();
        ShellManager.Instance.ShowDialogBiology();
        ShellManager.Instance.ShowDialogBiologyTutorial();
    }
    /// <summary>
    /// Restores the rest flag and the camera that CreateBiology changed.
    /// </summary>
    void BiologyLeave()
    {
        Player.Instance.Owner.BlackBoard.IsRest = false;
        GameCamera.Instance.ShowMainCamera();
        MonoInstance<UIPlaying>.Instance.RefreshCamera();
    }
    #endregion

    #region english
    /// <summary>
    /// Same rest and camera sequence, showing only the English dialog for the level number.
    /// </summary>
    void CreateEnglish(int levelNum)
    {
        Player.Instance.Owner.BlackBoard.IsRest = true;
        AppManager.Instance.ModeManager.GameIsOver = false;
        GameCamera.Instance.HideMainCamera();
        ShellManager.Instance.ShowDialogEnglish(levelNum);
    }
    /// <summary>
    /// Restores the rest flag and the camera that CreateEnglish changed.
    /// </summary>
    void EnglishLeave()
    {
        Player.Instance.Owner.BlackBoard.IsRest = false;
        GameCamera.Instance.ShowMainCamera();
        MonoInstance<UIPlaying>.Instance.RefreshCamera();
    }
    #endregion

    #region sling
    void CreateSling(SlingData Data)
    {
        Manager.SetPlayerPos(Data.Player.transform.position, Data.Player.transform.rotation);
        // The sling is equipped only when the current weapon is something else; the view is
        // changed either way.
        if (Player.Instance.Owner.WeaponsComponent.CurrentWeapon != E_WeaponType.Sling)
        {
            Player.Instance.Owner.ChangeSlingInMode();
        }
        Player.Instance.Owner.PlayerComponent.ChangeView();
    }
    #endregion
    #region attack
    void CreateAttack(AttackData Data)
    {
        // When IsSpical is set and ModeManager.IsChangeScene is false, the player is sent through
        // the loading scene to SCHOOL and not placed. Otherwise the player is placed at
        // Data.Player.
        if (Data.IsSpical && !AppManager.Instance.ModeManager.IsChangeScene)
        {
            AppManager.Instance.PortalData = new PortalData();
            AppManager.Instance.PortalData.type = E_SceneType.SCHOOL;
            AppManager.Instance.PortalData.id = 0;
            ShellManager.Instance.ShowLoading();
            Application.LoadLevel("loading");
            return;
        }
        Manager.SetPlayerPos(Data.Player.transform.position, Data.Player.transform.rotation);
    }
    #endregion
    #region fightclub
    void CreateFightClub(FightClubData Data)
    {
        Manager.SetPlayerPos(Data.Player.transform.position, Data.Player.transform.rotation);
    }
    #endregion
    #endregion

    private void Update()
    {
        // The arrow follows Objs[RunNum] only while a bar remains; once RunNum reaches the bar
        // count it is no longer moved.
        if (isRunMode && AppManager.Instance.ModeManager.RunNum < Objs.Length)
        {
            MonoInstance<UIPlaying>.Instance.SetArrow(Objs[AppManager.Instance.ModeManager.RunNum].transform.position);
        }
    }

    public Vector3 GetCollectObj()
    {
        // Finds the non-null object nearest the player, for example the second of two objects that
        // are 12 and 5 away. The starting best distance of 100000 means objects at that distance
        // or farther are never chosen.
        int len = Objs.Length;
        float bestdis = 100000;
        int index = -1;
        float curDis = 0;
        for (int i = 0; i < len; i++)
        {
            if (Objs[i] != null)
            {
                curDis = Vector3.Distance(Player.Instance.Owner.Transform.position, Objs[i].transform.position);
                if (bestdis > curDis)
                {
                    bestdis = curDis;
                    index = i;
                }
            }
        }
        // Vector3.zero is returned when every slot is null or every object is out of range.
        if (index == -1)
        {
            return Vector3.zero;
        }
        return Objs[index].transform.position;
    }

    public void ShowBuyPoint()
    {
        // Only a BUY move setup leaves a hidden Point in Objs[0] for this to show.
        Objs[0].SetActiveRecursively(true);
    }
}
