/*
 * Runs the in-game HUD as a MonoInstance singleton. While a GameManager exists, Update polls debug
 * keys and runs a half-second check that toggles the pick, interaction and drink buttons and the
 * nearest task-start prompt. It also tracks which side choice a held interaction press is over.
 * Buttons live in dialogGame.ButtonArry, indexed by E_ButtonType, and most visibility changes go
 * through SetButtonType, which ignores show requests while IsHideInit is set. HideInit strips the
 * HUD, ShowMap also nearly freezes time, and ShowInit restores time and rebuilds the layout for
 * the current game mode; the end and fail methods chain ShowMap, a shell dialog, then ShowInit
 * through AfterEndClose. World positions are also converted into clamped HUD coordinates for the
 * target arrow and the minimap marker.
 */
using UnityEngine;
using Sage;

public class UIPlaying : MonoInstance<UIPlaying>
{
    #region variable
    public GameObject View;
    public MyJoystick Joystick;

    [System.NonSerialized]
    public GameObject m_UIRoot3D;
    /// <summary>
    /// Lazily finds the object tagged UIRoot3D and caches it in m_UIRoot3D. If no object has that
    /// tag, the getter returns null and searches again on the next access.
    /// </summary>
    public GameObject UIRoot3D
    {
        get
        {
            if (m_UIRoot3D == null)
                m_UIRoot3D = GameObject.FindGameObjectWithTag("UIRoot3D");
            return m_UIRoot3D;
        }
    }

    public UILabel collectLabelInfo;
    public UILabel slingLabelInfo;
    public Transform popupsRoot;

    public Transform interMid;
    public Transform interRight;
    public Transform interLeft;
    public DialogGame dialogGame;
    public GameObject slingAim;
    public GameObject dialogText;
    public GameObject objUp;
    public GameObject arrow;
    public GameObject runProgress;

    public GameObject basketObj;

    public UILabel[] basketLabel;
    public UISprite spriteRunProgress;
    public GameObject[] weaponSprite;
    [System.NonSerialized]
    public E_WeaponType NextWeapon = E_WeaponType.None;

    public MissionStart missionStart;
    public MissionInfo missionInfo;

    public GameStart gameStart;
    public GameInfo gameInfo;


    public ClassStart classStart;
    public ClassInfo classInfo;

    public ShopInfo shopInfo;

    public HpBlackBoard hpBlackBorad;
    public AimBlackBoard aimBlackBoard;

    public GameObject mapHand;


    /// <summary>
    /// Accumulates scaled frame time so that CheckUpdate does its work only once more than 0.5
    /// seconds have passed.
    /// </summary>
    private float checkTime = 0;
    /// <summary>
    /// Set once in Awake. InterUpdate multiplies centred touch offsets by these to compare them
    /// with the interaction button positions.
    /// </summary>
    private float scaleX;
    private float scaleY;
    /// <summary>
    /// Local positions captured in Awake. InterUpdate tests the scaled touch point against the left
    /// and right ones.
    /// </summary>
    private Vector2 v2InterMid;
    private Vector2 v2InterLeft;
    private Vector2 v2InterRight;

    /// <summary>
    /// Chosen when the interaction press starts and read again on release, so the same choice
    /// button is hidden and the matching action is fired.
    /// </summary>
    E_InterType interType = E_InterType.Greet;

    /// <summary>
    /// True from HideInit until ShowInit clears it. While it is true, SetButtonType drops every
    /// request to show a button, although hiding still works.
    /// </summary>
    bool IsHideInit = false;

    #endregion

    #region init

    void Awake()
    {
        base.Awake();
        // These fields must be assigned before Awake, because their local positions are copied
        // here once and not refreshed later.
        v2InterMid = new Vector2(interMid.localPosition.x, interMid.localPosition.y);
        v2InterLeft = new Vector2(interLeft.localPosition.x, interLeft.localPosition.y);
        v2InterRight = new Vector2(interRight.localPosition.x, interRight.localPosition.y);
        // Example: on a 1600-pixel-wide screen, scaleX is 0.5, so a touch 200 pixels right of
        // centre becomes 100 units in the space InterUpdate compares against.
        scaleX = 800.0f / Screen.width;
        scaleY = 480.0f / Screen.height;
    }

    void Start()
    {

    }

    /// <summary>
    /// Keyboard shortcuts. Q calls ActionBoxing directly, while Space, R and E go through the
    /// button handlers and so must pass ShellManager.ProposeClick first.
    /// </summary>
    void TestUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            Player.Instance.ActionBoxing();
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            ButtonJump();
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            ButtonUseBat();
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            ButtonPick();
        }

        if (GameManager.Instance != null)
        {
        }




    }


    /// <summary>
    /// Throttled HUD check. The reset to zero happens inside the branch, so the body runs about
    /// twice per second of scaled time and almost never while ShowMap has slowed time.
    /// </summary>
    void CheckUpdate()
    {
        checkTime += Time.deltaTime;
        if (checkTime > 0.5f)
        {
            checkTime = 0;
            // If the player already has an InteractionObject, the pick button is left as it is.
            // Otherwise it is shown when a Mission lookup within radius 2.0 around the player
            // succeeds, and hidden when it does not.
            if (Player.Instance.Owner.BlackBoard.Desires.InteractionObject != null)
            { }
            else if (Mission.Instance.GetNearestInteractionObject(Player.Instance.Owner.Position, 2.0f))
            {
                ShowPick();
            }
            else
            {
                HidePick();
            }


            // The interaction button is requested only for an active melee target whose world
            // state has SeeEnemy false. ShowInteraction then applies its own mode, progress,
            // weapon and dodge gates.
            if (Player.Instance.Owner.BlackBoard.Desires.MeleeTarget != null
                && Player.Instance.Owner.BlackBoard.Desires.MeleeTarget.gameObject.active)
            {
                if (!Player.Instance.Owner.BlackBoard.Desires.MeleeTarget.WorldState.GetWSProperty(E_PropKey.SeeEnemy).GetBool())
                {
                    ShowInteraction();
                }
                else
                {
                    HideInteraction();
                }
            }
            else
            {
                HideInteraction();
            }

            // One-time drink tutorial triggered below 30% health. TutorialDrink is set before
            // ShowDrink is called because ShowDrink only shows the button when that flag is true.
            // Save persists the flag and the extra VMNum[0] drink, so the tutorial is not
            // repeated.
            if (Player.Instance.Owner.HealthPercent < 0.3f && !AppManager.Instance.StoreManager.gameData.TutorialDrink
              && !ShellManager.Instance.TutorialMenu.IsHandShow())
            {
                AppManager.Instance.StoreManager.gameData.TutorialDrink = true;
                AppManager.Instance.StoreManager.gameData.DrinkNum = 0;
                AppManager.Instance.StoreManager.gameData.VMNum[0]++;
                AppManager.Instance.StoreManager.Save();
                ShellManager.Instance.TutorialMenu.hand[7].SetActiveRecursively(true);
                MonoInstance<UIPlaying>.Instance.ShowDrink();
            }

            // Runs on the same half-second tick as the checks above.
            CheckTask();




        }

    }

    /// <summary>
    /// Hides the Check button only if the player's current CheckType is Start, because HideCheck
    /// ignores a type that does not match.
    /// </summary>
    public void ModeLeave()
    {
        HideCheck(E_CheckType.Start);
    }
    #endregion

    #region mission task
    /// <summary>
    /// Invoke looks the method up by its name string, so renaming DelayShowGoalAndArrow would
    /// silently stop this call. The one-second wait counts scaled time.
    /// </summary>
    public void ShowGoalAndArrow()
    {
        Invoke("DelayShowGoalAndArrow", 1.0f);
    }

    void DelayShowGoalAndArrow()
    {
        ShowMissionGoal(AppManager.Instance.ModeManager.MissionNum);
        ShowArrow(AppManager.Instance.ModeManager.ModeType);
    }


    /// <summary>
    /// A negative number or a goal text equal to the literal "Null" means there is nothing to show.
    /// The overload is then chosen by how many sub-goals are non-empty. Example: a non-empty
    /// TaskFirstGoal with an empty TaskSecondGoal gives the three-argument form.
    /// </summary>
    public void ShowMissionGoal(int missionNum)
    {
        if (missionNum < 0)
        {
            return;
        }
        if (GlobeData.TaskGoal[missionNum] == "Null")
        {
            return;
        }

        if (GlobeData.TaskFirstGoal[missionNum] == string.Empty)
        {
            aimBlackBoard.Show(GlobeData.TaskGoal[missionNum]);
        }
        else if (GlobeData.TaskSecondGoal[missionNum] == string.Empty)
        {
            aimBlackBoard.Show(missionNum, GlobeData.TaskGoal[missionNum],
                  GlobeData.TaskFirstGoal[missionNum]);
        }
        else
        {
            aimBlackBoard.Show(missionNum, GlobeData.TaskGoal[missionNum],
                  GlobeData.TaskFirstGoal[missionNum],
                  GlobeData.TaskSecondGoal[missionNum]);
        }
    }



    /// <summary>
    /// Passed as the callback to every end and fail dialog. It calls ShowInit, which puts
    /// Time.timeScale back to 1 and rebuilds the HUD that ShowMap stripped.
    /// </summary>
    void AfterEndClose()
    {
        print("after end");
        ShowInit();
    }

    /// <summary>
    /// Like the other Delay methods, this freezes time and hides the HUD before opening the shell
    /// dialog.
    /// </summary>
    public void DelayShowClassFail()
    {
        ShowMap();
        ShellManager.Instance.ShowDialogClassFail(AfterEndClose);
    }

    /// <summary>
    /// A side task takes precedence whenever SideNum is not -1; otherwise the main task number is
    /// reported. m_Death is passed through from the last ShowMissionFail call.
    /// </summary>
    public void DelayShowMissionFail()
    {
        ShowMap();
        if (AppManager.Instance.ModeManager.SideNum != -1)
        {
            ShellManager.Instance.ShowDialogMissionFail(AppManager.Instance.ModeManager.SideNum,
                E_TaskType.Side, m_Death, false, AfterEndClose);
        }
        else
        {
            ShellManager.Instance.ShowDialogMissionFail(AppManager.Instance.ModeManager.MainNum,
               E_TaskType.Main, m_Death, false, AfterEndClose);
        }
    }


    /// <summary>
    /// Invoke cannot pass arguments, so ShowMissionFail stores its flag here for the delayed call
    /// to read.
    /// </summary>
    bool m_Death = false;
    void DelayShowClassEnd()
    {
        ShowMap();
        ShellManager.Instance.ShowDialogClassEnd(m_id, AfterEndClose);
    }


    /// <summary>
    /// m_id is shared by ShowMissionEnd and ShowClassEnd and holds the id for whichever delayed
    /// call fires next. A second call made before the first fires overwrites it.
    /// </summary>
    int m_id;
    E_TaskType m_type;
    void DelayShowMissionEnd()
    {
        ShowMap();
        ShellManager.Instance.ShowDialogMissionEnd(m_id, m_type, AfterEndClose);
    }

    /// <summary>
    /// Example: ShowMissionFail(true, true) records a death and opens the fail dialog one scaled
    /// second later.
    /// </summary>
    public void ShowMissionFail(bool isDelay, bool isDeath)
    {
        m_Death = isDeath;
        if (isDelay)
        {
            Invoke("DelayShowMissionFail", 1.0f);
        }
        else
        {
            DelayShowMissionFail();
        }

    }

    public void ShowMissionEnd(int id, E_TaskType type, bool isDelay = true)
    {

        m_id = id;
        m_type = type;
        if (isDelay)
        {
            Invoke("DelayShowMissionEnd", 1.0f);
        }
        else
        {
            DelayShowMissionEnd();
        }

    }

    /// <summary>
    /// The id is stored before either path, so the delayed and the immediate call both read it from
    /// m_id.
    /// </summary>
    public void ShowClassEnd(int id, bool isDelay = true)
    {
        if (isDelay)
        {
            m_id = id;
            Invoke("DelayShowClassEnd", 1.0f);
        }
        else
        {
            m_id = id;
            DelayShowClassEnd();
        }

    }

    /// <summary>
    /// In Basketball mode the fail dialog opens at once; in every other mode it opens after 0.1
    /// scaled seconds.
    /// </summary>
    public void ShowClassFail()
    {
        if (AppManager.Instance.ModeManager.ModeType == E_GameMode.Basketball)
        {
            DelayShowClassFail();
        }
        else
        {
            Invoke("DelayShowClassFail", 0.1f);
        }
    }

    /// <summary>
    /// The Show*Info methods call this before setting an info panel, and the Show*Start methods
    /// return early while any info panel is active. Through these paths a start prompt and an info
    /// panel are never shown together.
    /// </summary>
    void hideStart()
    {
        missionStart.gameObject.SetActiveRecursively(false);
        gameStart.gameObject.SetActiveRecursively(false);
        classStart.gameObject.SetActiveRecursively(false);
    }

    void hideInfo()
    {
        missionInfo.gameObject.SetActiveRecursively(false);
        gameInfo.gameObject.SetActiveRecursively(false);
        classInfo.gameObject.SetActiveRecursively(false);
        shopInfo.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Returns true if any of the four info panels (mission, game, shop, class) is active.
    /// </summary>
    bool IsInfoShow()
    {
        if (missionInfo.gameObject.active)
        {
            return true;
        }
        if (gameInfo.gameObject.active)
        {
            return true;
        }
        if (shopInfo.gameObject.active)
        {
            return true;
        }
        if (classInfo.gameObject.active)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Remembers the last prompt target. CheckTask calls ShowMissionStart every half second, so Set
    /// runs only when the panel is hidden or the target has changed. Example: main task 3 found
    /// twice in a row while visible means Set is skipped the second time.
    /// </summary>
    int preMissionId = -1;
    E_TaskType preMissionType;
    void ShowMissionStart(int id, E_TaskType type)
    {
        if (IsInfoShow())
        {
            return;
        }
        if (!missionStart.gameObject.active || preMissionId != id || preMissionType != type)
        {
            missionStart.Set(id, type);
        }
        preMissionId = id;
        preMissionType = type;
    }

    int preClassId = -1;
    void ShowClassStart(int id)
    {
        if (IsInfoShow())
        {
            return;
        }
        if (!classStart.gameObject.active || preClassId != id)
        {
            classStart.Set(id);
        }
        preClassId = id;
    }
    /// <summary>
    /// The game-station prompt has no id, so it is set only when it is not already active.
    /// </summary>
    void ShowGameStart()
    {
        if (IsInfoShow())
        {
            return;
        }
        if (!gameStart.gameObject.active)
        {
            gameStart.Set();
        }
    }


    /// <summary>
    /// hideStart runs first, so any start prompt is replaced by the info panel.
    /// </summary>
    public void ShowMissionInfo(int id, E_TaskType type)
    {
        hideStart();
        missionInfo.Set(id, type);
    }

    public void HideMissionInfo()
    {

        missionInfo.gameObject.SetActiveRecursively(false);
    }

    public void ShowClassInfo(int id)
    {
        hideStart();
        classInfo.Set(id);
    }

    public void HideClassInfo()
    {
        classInfo.gameObject.SetActiveRecursively(false);
    }

    public void ShowGameInfo()
    {
        hideStart();
        gameInfo.Set();
    }
    public void HideGameInfo()
    {
        gameInfo.gameObject.SetActiveRecursively(false);
    }

    public void ShowShopInfo()
    {
        hideStart();
        shopInfo.Set();
    }

    public void HideShopInfo()
    {
        shopInfo.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Runs only in Normal mode. It finds the nearest active task marker among main tasks, side
    /// tasks, game stations and class tasks, then shows the matching start prompt and hides the
    /// other two. Outside Normal mode it hides only the mission prompt.
    /// </summary>
    void CheckTask()
    {
        E_GameMode mode = AppManager.Instance.ModeManager.ModeType;


        if (mode == E_GameMode.Normal)
        {



            int lenMain = GameManager.Instance.MainTask.Length;
            // 10 is both the search radius and the "nothing found" marker. startDist changes only
            // when a candidate is strictly closer, so the exact test against 10 below is reliable.
            // Because the comparison is strict, on a tie the earlier category (main, side,
            // station, class) keeps the slot.
            float startDist = 10;
            int startType = 0;
            int startIndex = 0;
            float dist = 0;
            float playerY = Player.Instance.Owner.Transform.position.y;
            // Candidates more than 2 units above or below the player are skipped before the 3D
            // distance is measured. Example: a main task 6 away with a height gap of 1 beats a
            // side task 4 away with a height gap of 3.
            float yDist = 2;
            for (int i = 0; i < lenMain; i++)
            {
                if (GameManager.Instance.MainTask[i] != null
                    && GameManager.Instance.MainTask[i].gameObject.active)
                {
                    float absY = Mathf.Abs(GameManager.Instance.MainTask[i].transform.position.y - playerY);
                    if (absY > yDist)
                    {
                        continue;
                    }
                    dist = Vector3.Distance(GameManager.Instance.MainTask[i].transform.position,
                         Player.Instance.Owner.Transform.position);
                    if (dist < startDist)
                    {
                        startDist = dist;
                        startType = 0;
                        startIndex = i;
                    }
                }

            }

            // MainTask and SideTask are read without an array null check, so they must exist here.
            // GameStation and ClassTask below may be null, and that category is then skipped.
            int lenSide = GameManager.Instance.SideTask.Length;
            for (int i = 0; i < lenSide; i++)
            {
                if (GameManager.Instance.SideTask[i] != null
                    && GameManager.Instance.SideTask[i].gameObject.active)
                {
                    float absY = Mathf.Abs(GameManager.Instance.SideTask[i].transform.position.y - playerY);
                    if (absY > yDist)
                    {
                        continue;
                    }
                    dist = Vector3.Distance(GameManager.Instance.SideTask[i].transform.position,
                         Player.Instance.Owner.Transform.position);
                    if (dist < startDist)
                    {
                        startDist = dist;
                        startType = 1;
                        startIndex = i;
                    }
                }

            }

            if (GameManager.Instance.GameStation != null)
            {
                int lenGame = GameManager.Instance.GameStation.Length;
                for (int i = 0; i < lenGame; i++)
                {
                    if (GameManager.Instance.GameStation[i] != null
                        && GameManager.Instance.GameStation[i].gameObject.active)
                    {
                        float absY = Mathf.Abs(GameManager.Instance.GameStation[i].transform.position.y - playerY);
                        if (absY > yDist)
                        {
                            continue;
                        }
                        dist = Vector3.Distance(GameManager.Instance.GameStation[i].transform.position,
                             Player.Instance.Owner.Transform.position);
                        if (dist < startDist)
                        {
                            startDist = dist;
                            startType = 2;
                            startIndex = i;
                        }
                    }

                }

            }

            if (GameManager.Instance.ClassTask != null)
            {
                int lenClass = GameManager.Instance.ClassTask.Length;
                for (int i = 0; i < lenClass; i++)
                {
                    if (GameManager.Instance.ClassTask[i] != null
                        && GameManager.Instance.ClassTask[i].gameObject.active)
                    {
                        float absY = Mathf.Abs(GameManager.Instance.ClassTask[i].transform.position.y - playerY);
                        if (absY > yDist)
                        {
                            continue;
                        }

                        dist = Vector3.Distance(GameManager.Instance.ClassTask[i].transform.position,
                             Player.Instance.Owner.Transform.position);
                        if (dist < startDist)
                        {
                            startDist = dist;
                            startType = 3;
                            startIndex = i;
                        }
                    }

                }

            }



            // No candidate came within 10 units, so any visible start prompt is hidden.
            if (startDist == 10)
            {
                if (missionStart.gameObject.active)
                {
                    missionStart.gameObject.SetActiveRecursively(false);
                }

                if (gameStart.gameObject.active)
                {
                    gameStart.gameObject.SetActiveRecursively(false);
                }

                if (classStart.gameObject.active)
                {
                    classStart.gameObject.SetActiveRecursively(false);
                }


            }
            else
            {
                // startType records which loop won: 0 main, 1 side, 2 game station, 3 class. The
                // winner's prompt is shown and the other two prompt kinds are hidden.
                switch (startType)
                {
                    case 0:
                        ShowMissionStart(startIndex, E_TaskType.Main);

                        if (gameStart.gameObject.active)
                        {
                            gameStart.gameObject.SetActiveRecursively(false);
                        }

                        if (classStart.gameObject.active)
                        {
                            classStart.gameObject.SetActiveRecursively(false);
                        }


                        break;
                    case 1:
                        ShowMissionStart(startIndex, E_TaskType.Side);

                        if (gameStart.gameObject.active)
                        {
                            gameStart.gameObject.SetActiveRecursively(false);
                        }

                        if (classStart.gameObject.active)
                        {
                            classStart.gameObject.SetActiveRecursively(false);
                        }


                        break;
                    case 2:
                        ShowGameStart();

                        if (missionStart.gameObject.active)
                        {
                            missionStart.gameObject.SetActiveRecursively(false);
                        }

                        if (classStart.gameObject.active)
                        {
                            classStart.gameObject.SetActiveRecursively(false);
                        }



                        break;
                    case 3:
                        ShowClassStart(startIndex);

                        if (missionStart.gameObject.active)
                        {
                            missionStart.gameObject.SetActiveRecursively(false);
                        }

                        if (gameStart.gameObject.active)
                        {
                            gameStart.gameObject.SetActiveRecursively(false);
                        }
                        break;
                }
            }
        }
        else
        {
            // Outside Normal mode only the mission prompt is cleared here; the game and class
            // prompts are not touched by this branch.
            if (missionStart.gameObject.active)
            {
                missionStart.gameObject.SetActiveRecursively(false);
            }
        }
    }




    #endregion

    #region input
    Vector2 dragDelta;
    Vector2 lastTouch;



    /// <summary>
    /// True between the press and the release of the interaction button. HideInteraction returns
    /// early while it is set, so the periodic check cannot remove the choice buttons under a held
    /// finger.
    /// </summary>
    bool interPress = false;
    int interId;
    /// <summary>
    /// While the press is held, this recentres the last touch on the screen, scales it, and sets
    /// interId: 0 within 40 units of the left position, 1 within 40 of the right, and -1 otherwise.
    /// Example: on a 1600x960 screen, a touch at (1400, 480) becomes (300, 0).
    /// </summary>
    void InterUpdate()
    {
        if (interPress)
        {
            float choiceRadius = 40;
            // Reset every frame, so dragging away from both choices before releasing cancels the
            // action.
            interId = -1;
            Vector2 touch = UICamera.lastTouchPosition;
            touch.x -= Screen.width / 2;
            touch.x *= scaleX;
            touch.y -= Screen.height / 2;
            touch.y *= scaleY;
            if (Vector2.Distance(v2InterLeft, touch) < choiceRadius)
            {
                interId = 0;
            }
            else if (Vector2.Distance(v2InterRight, touch) < choiceRadius)
            {
                interId = 1;
            }
        }
    }


    #endregion

    #region update
    // Update is called once per frame
    void Update()
    {
        // All per-frame HUD work depends on a GameManager existing. The order is debug keys, then
        // the throttled checks, then touch tracking.
        if (GameManager.Instance != null)
        {
            TestUpdate();
            CheckUpdate();
            InterUpdate();
        }



    }

    #endregion

    #region 路牌
    /// <summary>
    /// The arrow and the minimap line are shown only in Move, Stolen, Collect and Run. Every other
    /// mode also hides all minimap arrows.
    /// </summary>
    public void ShowArrow(E_GameMode Type)
    {
        if (Type == E_GameMode.Move ||
            Type == E_GameMode.Stolen ||
            Type == E_GameMode.Collect ||
            Type == E_GameMode.Run)
        {
            MiniMapManager.Instance.lineRender.gameObject.SetActive(true);
            arrow.SetActiveRecursively(true);
        }
        else
        {
            arrow.SetActiveRecursively(false);
            MiniMapManager.Instance.lineRender.gameObject.SetActive(false);
            MiniMapManager.Instance.HideAllArrow();
        }
    }

    public void ShowArrow()
    {
        arrow.SetActiveRecursively(true);
        MiniMapManager.Instance.lineRender.gameObject.SetActive(true);
    }

    public void HideArrow()
    {
        arrow.SetActiveRecursively(false);
        MiniMapManager.Instance.lineRender.gameObject.SetActive(false);
        MiniMapManager.Instance.HideAllArrow();
    }

    Vector3 playerPos;
    float currentY;
    Vector3 mainPos;
    Vector3 mainUIPos;
    int scaleId;
    float scaleUI = 2.5f;
    /// <summary>
    /// Places the minimap's main marker relative to the player. Heights are flattened, the offset
    /// is rotated by 360 minus the player's yaw, and the result is scaled by mapScale[GetId()]
    /// times 2.5 and clamped to plus or minus 50. Example: with yaw 0 and a mapScale of 1, a target
    /// 10 ahead lands at y 25, and one 40 ahead clamps to 50.
    /// </summary>
    public void SetMiniUI(Vector3 pos)
    {
        if (!MiniMapManager.Instance.miniCamera.active)
        {
            return;
        }

        playerPos = Player.Instance.Owner.Transform.position;
        playerPos.y = 0;
        pos.y = 0;
        currentY = 360 - Player.Instance.Owner.BlackBoard.Desires.Rotation.eulerAngles.y;
        mainPos = Quaternion.Euler(0, currentY, 0) * (pos - playerPos);
        scaleId = MiniMapManager.Instance.GetId();
        mainUIPos.x = mainPos.x * MiniMapManager.Instance.mapScale[scaleId] * scaleUI;
        mainUIPos.y = mainPos.z * MiniMapManager.Instance.mapScale[scaleId] * scaleUI;

        mainUIPos.x = Mathf.Clamp(mainUIPos.x, -50, 50);
        mainUIPos.y = Mathf.Clamp(mainUIPos.y, -50, 50);

        hpBlackBorad.MainSprite.transform.localPosition = mainUIPos;
    }


    Vector3 arrowPos;

    /// <summary>
    /// The HUD arrow is anchored 2 units above the target. The distance label truncates through the
    /// int cast, so 12.7 units shows as "12m".
    /// </summary>
    public void SetArrow(Vector3 pos)
    {
        MiniMapManager.Instance.SetArrow(pos);
        arrowPos = ConvertObjToViewPos(pos + Vector3.up * 2);
        arrow.transform.localPosition = arrowPos;
        arrow.GetComponent<TargetLabelPicPos>().SetLabel((int)Vector3.Distance(pos, Player.Instance.Owner.Transform.position) + "m");




    }

    float xPos;
    float yPos;
    /// <summary>
    /// Converts a world point to HUD coordinates sized GlobalDefine.screenRatioWidth by 480. Points
    /// within 25 of a side edge snap to 40 from it, y is kept between 30 and 430, and a point at
    /// the bottom is pushed to the nearer bottom corner.
    /// </summary>
    public Vector3 ConvertObjToViewPos(Vector3 worldPos)
    {
        Vector3 pos = GameCamera.Instance.MainCamera.WorldToViewportPoint(worldPos);

        // Positive z means the point is in front of the camera. Example with a width of 800:
        // viewport (0.5, 0.02) gives y 9.6, raised to 30, and x 400 is not below 400, so the point
        // goes to the right corner at 760.
        if (pos.z > 0)
        {
            if (pos.x * GlobalDefine.screenRatioWidth < 25)
            {
                xPos = 40;
            }
            else if (GlobalDefine.screenRatioWidth - pos.x * GlobalDefine.screenRatioWidth < 25)
            {
                xPos = GlobalDefine.screenRatioWidth - 40;
            }
            else
            {
                xPos = pos.x * GlobalDefine.screenRatioWidth;
            }
            if (pos.y * 480 < 30)

            {
                yPos = 30;
            }
            else if (480 * (1 - pos.y) < 50)
            {
                yPos = 430;
            }
            else
            {
                yPos = pos.y * 480;
            }
            if (yPos <= 30)
            {
                if (xPos < GlobalDefine.screenRatioWidth / 2)
                {
                    xPos = 40;
                }
                else
                {
                    xPos = GlobalDefine.screenRatioWidth - 40;
                }
            }

            return new Vector3(xPos, yPos, 0);

        }
        else
        {
            // Points behind the camera use the negated viewport x and a fixed y of 30. The corner
            // test that follows therefore always applies, and x ends at 40 or at width minus 40.
            if (-pos.x * GlobalDefine.screenRatioWidth < 25)
            {
                xPos = 40;
            }
            else if (GlobalDefine.screenRatioWidth + pos.x * GlobalDefine.screenRatioWidth < 25)
            {
                xPos = GlobalDefine.screenRatioWidth - 40;
            }
            else
            {
                xPos = -pos.x * GlobalDefine.screenRatioWidth;
            }
            yPos = 30;
            if (yPos <= 30)
            {
                if (xPos < GlobalDefine.screenRatioWidth / 2)
                {
                    xPos = 40;
                }
                else
                {
                    xPos = GlobalDefine.screenRatioWidth - 40;
                }
            }

            return new Vector3(xPos, yPos, 0);
        }

    }

    #endregion

    #region interaction and check
    public void RefreshCamera()
    {
        ShellManager.Instance.RefreshCamera();
    }

    /// <summary>
    /// Boxing, Speed, Sling, ChangeView, Disrupt, Dodge and Drop call their control delegates
    /// without the ProposeClick gate. The other button handlers act only when ProposeClick(null)
    /// returns true.
    /// </summary>
    public void ButtonBoxing()
    {

        if (Player.Instance != null)
        {
            Player.Instance.Controls.BoxingDelegate();
        }
    }
    /// <summary>
    /// Opens the vending machine dialog only if the shell accepts the click.
    /// </summary>
    public void ButtonShop()
    {
        if (ShellManager.Instance.ProposeClick(null))
        {
            ShellManager.Instance.ShowDialogVendingMachine();
        }
    }

    public void ButtonJump()
    {
        if (ShellManager.Instance.ProposeClick(null))
        {
            if (Player.Instance != null)
            {
                Player.Instance.Controls.JumpDelegate();
            }
        }
    }
    public void ButtonWeaponChange()
    {
        if (ShellManager.Instance.ProposeClick(null))
        {
            if (Player.Instance != null)
            {
                Player.Instance.Controls.WeaponChangeDelegate();
            }
        }
    }

    public void ButtonPick()
    {
        if (ShellManager.Instance.ProposeClick(null))
        {
            if (Player.Instance != null)
            {
                Player.Instance.Controls.PickDelegate();
            }

        }
    }

    public void ButtonUseBat()
    {
        if (ShellManager.Instance.ProposeClick(null))
        {
            if (Player.Instance != null)
            {
                Player.Instance.Controls.UseBatDelegate();
            }
        }
    }

    public void ButtonCheck()
    {
        if (ShellManager.Instance.ProposeClick(null))
        {
            if (Player.Instance != null)
            {
                Player.Instance.Controls.CheckDelegate();
            }
        }
    }
    public void ButtonPortal()
    {
        if (ShellManager.Instance.ProposeClick(null))
        {
            if (Player.Instance != null)
            {
                Player.Instance.Controls.PortalDelegate();
            }
        }
    }

    public void ButtonDrink()
    {
        if (ShellManager.Instance.ProposeClick(null))
        {
            if (Player.Instance != null)
            {
                Player.Instance.Controls.DrinkDelegate();
            }
        }
    }
    public void ButtonSpeed()
    {
        if (Player.Instance != null)
        {
            Player.Instance.Controls.SpeedDelegate();
        }
    }

    public void ButtonSling()
    {
        if (Player.Instance != null)
        {
            Player.Instance.Controls.UseSlingDelegate();
        }
    }

    public void ButtonChangeView()
    {
        if (Player.Instance != null)
        {
            Player.Instance.Controls.ChangeViewDelegate();
        }
    }

    /// <summary>
    /// If tutorial hand 4 is showing, that tutorial step is ended before the disrupt action runs.
    /// </summary>
    public void ButtonDisrupt()
    {
        if (ShellManager.Instance.TutorialMenu.hand[4].active)
        {
            ShellManager.Instance.TutorialMenu.ShowEnd();
        }
        if (Player.Instance != null)
        {
            Player.Instance.Controls.DisruptDelegate();
        }
    }

    /// <summary>
    /// Any time scale other than 1 is reset to 1, including the near-zero scale set by ShowMap, and
    /// the tutorial's disrupt step is then shown.
    /// </summary>
    public void ButtonDodge()
    {
        if (Time.timeScale != 1.0f)
        {
            Time.timeScale = 1.0f;
            ShellManager.Instance.TutorialMenu.ShowDisrupt();
        }

        if (Player.Instance != null)
        {
            Player.Instance.Controls.DodgeDelegate();
        }
    }

    public void ButtonDrop()
    {
        if (Player.Instance != null)
        {
            Player.Instance.Controls.DropDelegate();
        }
    }


    public void InteractionDrag(Vector2 delta)
    {

    }

    /// <summary>
    /// On press, this picks Greet, Gift or Kiss from the melee target's state and shows that button
    /// together with Provoke. On release, it hides them and acts on interId: 1 fires the chosen
    /// action, 0 fires Provoke, and -1 does nothing.
    /// </summary>
    public void InteractionPress(bool isPress)
    {

        if (isPress)
        {
            dragDelta = Vector2.zero;
            interPress = true;
            interType = E_InterType.Greet;
            // Without a melee target the choice stays Greet.
            if (Player.Instance.Owner.BlackBoard.Desires.MeleeTarget != null)
            {
                float curLike = Player.Instance.Owner.BlackBoard.Desires.MeleeTarget.BlackBoard.Like;
                float greetTime = Player.Instance.Owner.BlackBoard.Desires.MeleeTarget.BlackBoard.HelloTime;
                float giftHelloTime = Player.Instance.Owner.BlackBoard.Desires.MeleeTarget.BlackBoard.GiftTime;

                // HelloTime and GiftTime count as active while they are later than the level time.
                // Example: Like 97 with either timer active gives Kiss; Like 80 with HelloTime
                // active gives Gift; Like 80 with only GiftTime active gives Greet. Like exactly
                // 95 fails both comparisons and gives Greet.
                if (curLike > 95 && (greetTime > Time.timeSinceLevelLoad ||
                   giftHelloTime > Time.timeSinceLevelLoad))
                {
                    interType = E_InterType.Kiss;
                }
                else
                {
                    if (curLike < 95 && greetTime > Time.timeSinceLevelLoad)
                    {
                        interType = E_InterType.Gift;
                    }
                    else
                    {
                        interType = E_InterType.Greet;
                    }
                }
            }


            if (interType == E_InterType.Greet)
            {
                SetButtonType(E_ButtonType.Greet, true);
            }
            else if (interType == E_InterType.Gift)
            {
                SetButtonType(E_ButtonType.Gift, true);
            }
            else if (interType == E_InterType.Kiss)
            {
                SetButtonType(E_ButtonType.Kiss, true);
            }
            // These show calls are dropped while IsHideInit is set, but the press state is still
            // recorded.
            SetButtonType(E_ButtonType.Provoke, true);


        }
        else
        {
            interPress = false;
            if (interType == E_InterType.Greet)
            {
                SetButtonType(E_ButtonType.Greet, false);
            }
            else if (interType == E_InterType.Gift)
            {
                SetButtonType(E_ButtonType.Gift, false);
            }
            else if (interType == E_InterType.Kiss)
            {
                SetButtonType(E_ButtonType.Kiss, false);
            }
            SetButtonType(E_ButtonType.Provoke, false);

            // interId keeps the last value InterUpdate computed while the press was held.
            if (interId == 1)
            {
                if (interType == E_InterType.Greet)
                {
                    Player.Instance.ActionGreet();
                }
                else if (interType == E_InterType.Gift)
                {
                    Player.Instance.ActionGift();
                }
                else if (interType == E_InterType.Kiss)
                {
                    Player.Instance.ActionKiss();
                }
            }
            else if (interId == 0)
            {
                Player.Instance.ActionProvoke();
            }

        }


    }

    #endregion

    #region others
    public void ShowEnd()
    {

    }

    /// <summary>
    /// The enum value is used directly as the array index, so E_ButtonType must match the order of
    /// ButtonArry. An empty slot reports false.
    /// </summary>
    public bool IsButtonActive(E_ButtonType type)
    {
        int index = (int)type;
        if (dialogGame.ButtonArry[index] != null)
        {
            return dialogGame.ButtonArry[index].active;
        }
        return false;
    }
    #endregion






    #region all button



    /// <summary>
    /// DrinkNum selects drink type 0 or 1, and VMNum[type] is its count. type ^= 1 flips 0 and 1 to
    /// find the other type's "drink" child and hide it. With no drinks the "Label" child is hidden;
    /// otherwise the label shows the count and the "Sprite" child is hidden. Example: DrinkNum 0
    /// and VMNum[0] 3 give "X 3" with drink1 hidden.
    /// </summary>
    public void SetDrinkNum()
    {
        // The button is activated recursively first, which also turns on all its children, so the
        // selective hides must come after this line.
        dialogGame.ButtonArry[(int)E_ButtonType.Drink].SetActiveRecursively(true);
        int type = AppManager.Instance.StoreManager.gameData.DrinkNum;
        if (AppManager.Instance.StoreManager.gameData.VMNum[type] == 0)
        {
            dialogGame.ButtonArry[(int)E_ButtonType.Drink].transform.Find("Label").gameObject.SetActiveRecursively(false);
            type ^= 1;
            dialogGame.ButtonArry[(int)E_ButtonType.Drink].transform.Find("drink" + type).gameObject.SetActiveRecursively(false);
        }
        else
        {
            dialogGame.ButtonArry[(int)E_ButtonType.Drink].transform.Find("Label").GetComponent<UILabel>().text =
               "X " + AppManager.Instance.StoreManager.gameData.VMNum[type];
            type ^= 1;
            dialogGame.ButtonArry[(int)E_ButtonType.Drink].transform.Find("drink" + type).gameObject.SetActiveRecursively(false);
            dialogGame.ButtonArry[(int)E_ButtonType.Drink].transform.Find("Sprite").gameObject.SetActiveRecursively(false);
        }

    }

    /// <summary>
    /// Hiding always goes through. Showing the Drink button also refreshes its count and icons
    /// through SetDrinkNum.
    /// </summary>
    public void SetButtonType(E_ButtonType type, bool active)
    {
        if (active && IsHideInit)
        {
            return;
        }
        int index = (int)type;
        if (dialogGame.ButtonArry[index] != null)
        {
            dialogGame.ButtonArry[index].SetActiveRecursively(active);
            if (type == E_ButtonType.Drink && active)
            {
                SetDrinkNum();
            }
        }
    }

    #endregion



    /// <summary>
    /// A near-zero scale rather than 0. The deltaTime-driven checks and any pending Invoke calls
    /// nearly stop until ShowInit resets the scale.
    /// </summary>
    public void ShowMap()
    {
        Time.timeScale = 0.00001f;
        HideInit();
    }
    /// <summary>
    /// HideInit has to run before IsHideInit is cleared. Otherwise it would set the flag again and
    /// every button the mode setup below tries to show would be dropped.
    /// </summary>
    public void ShowInit()
    {
        HideInit();
        if (Time.timeScale != 1.0f)
        {
            Time.timeScale = 1.0f;
        }

        IsHideInit = false;
        switch (AppManager.Instance.ModeManager.ModeType)
        {
            case E_GameMode.Tutorial:
                UINormalInit();
                // Here the goal and arrow are shown at once rather than after the one-second delay
                // of ShowGoalAndArrow.
                DelayShowGoalAndArrow();
                hpBlackBorad.HideSomeSign();
                break;
            case E_GameMode.Normal:
                UINormalInit();
                if (MiniMapManager.Instance.miniCamera.active)
                {
                    hpBlackBorad.ShowSomeSign();
                }
                // This runs after UINormalInit, so for MainNum 22 and above it overrides the arrow
                // and the signs that UINormalInit showed.
                if (AppManager.Instance.StoreManager.gameData.MainNum >= 22)
                {
                    HideArrow();
                    hpBlackBorad.HideSomeSign();
                }

                // Every branch does the same thing, so mapHand is shown if any of gloves, bat or
                // sling is unlocked while its tutorial flag is still false.
                if (!AppManager.Instance.StoreManager.gameData.TutorialGloves && !AppManager.Instance.StoreManager.gameData.LockGloves)
                {
                    mapHand.SetActiveRecursively(true);
                }
                else if (!AppManager.Instance.StoreManager.gameData.TutorialBat && !AppManager.Instance.StoreManager.gameData.LockBat)
                {
                    mapHand.SetActiveRecursively(true);
                }
                else if (!AppManager.Instance.StoreManager.gameData.TutorialSling && !AppManager.Instance.StoreManager.gameData.LockSling)
                {
                    mapHand.SetActiveRecursively(true);
                }
                break;
            case E_GameMode.Collect:
                UINormalInit();
                DelayShowGoalAndArrow();
                hpBlackBorad.HideSomeSign();
                collectLabelInfo.gameObject.SetActiveRecursively(true);
                break;
            case E_GameMode.Move:
            case E_GameMode.Stolen:
                UINormalInit();
                DelayShowGoalAndArrow();
                hpBlackBorad.HideSomeSign();
                break;
            case E_GameMode.Attack:
                UINormalInit();
                DelayShowGoalAndArrow();
                hpBlackBorad.HideSomeSign();
                if (AppManager.Instance.ModeManager.AttackShowInfo)
                {
                    collectLabelInfo.gameObject.SetActiveRecursively(true);
                }
                break;
            // After the common HUD is built, all buttons, the minimap and objUp are turned off
            // again, leaving only the run progress bar and the Speed button.
            case E_GameMode.Run:
                UINormalInit();
                SetAllButton(false);
                MiniMapManager.Instance.miniCamera.SetActiveRecursively(false);
                objUp.SetActiveRecursively(false);
                runProgress.SetActiveRecursively(true);
                SetButtonType(E_ButtonType.Speed, true);
                DelayShowGoalAndArrow();
                break;
            // Basketball and Sling skip UINormalInit, so neither the joystick nor the common
            // button set is built; Sling turns View on itself.
            case E_GameMode.Basketball:
                DelayShowGoalAndArrow();
                basketObj.SetActiveRecursively(true);
                break;
            case E_GameMode.Sling:
                DelayShowGoalAndArrow();
                View.gameObject.SetActiveRecursively(true);
                SetButtonType(E_ButtonType.Shot, true);
                slingLabelInfo.gameObject.SetActiveRecursively(true);

                MonoInstance<UIPlaying>.Instance.slingAim.SetActiveRecursively(true);
                break;
            // Talk leaves the HUD as HideInit left it, but IsHideInit is now false, so later show
            // requests work.
            case E_GameMode.Talk:
                break;
        }
    }

    void HideModeInfo()
    {
        runProgress.SetActiveRecursively(false);
        basketObj.SetActiveRecursively(false);
        collectLabelInfo.gameObject.SetActiveRecursively(false);
        slingLabelInfo.gameObject.SetActiveRecursively(false);
        mapHand.SetActiveRecursively(false);
    }

    /// <summary>
    /// Clears everything the mode setups may turn on. isShowDodge is reset so the next ShowDodge is
    /// not blocked. IsHideInit is set last, and SetButtonType drops show requests until ShowInit
    /// clears it.
    /// </summary>
    public void HideInit()
    {
        isShowDodge = false;
        ShellManager.Instance.TutorialMenu.HideHand();
        MiniMapManager.Instance.miniCamera.SetActiveRecursively(false);
        SetAllButton(false);
        Joystick.gameObject.SetActiveRecursively(false);
        objUp.SetActiveRecursively(false);
        slingAim.SetActiveRecursively(false);
        View.SetActiveRecursively(false);

        arrow.SetActiveRecursively(false);
        MiniMapManager.Instance.HideLine();

        HideModeInfo();
        hideStart();
        hideInfo();
        aimBlackBoard.Hide();
        IsHideInit = true;
    }

    void ShowCommonUI()
    {
        SetAllButton(false);
        runProgress.SetActiveRecursively(false);
        // The joystick is activated before Init is called.
        Joystick.gameObject.SetActiveRecursively(true);
        Joystick.Init();
        View.SetActiveRecursively(true);
        objUp.SetActiveRecursively(true);
        Player.Instance.Owner.ShowHat();
        // Below MainNum 2, only the drink button is offered (plus the boxing layout in Move mode),
        // and the weapon setup below is skipped.
        if (AppManager.Instance.StoreManager.gameData.MainNum < 2)
        {
            ShowDrink();
            if (AppManager.Instance.ModeManager.ModeType == E_GameMode.Move)
            {
                ShowBoxing();
            }
            return;
        }


        // Calls the Owner's Show method for the current weapon. ThrowPlayer instead uses
        // ShowUseObj from this class, and other weapon types get nothing here.
        if (Player.Instance.Owner.WeaponsComponent.CurrentWeapon == E_WeaponType.Boxing)
        {
            Player.Instance.Owner.ShowGloves(false);
        }
        else if (Player.Instance.Owner.WeaponsComponent.CurrentWeapon == E_WeaponType.Sling)
        {
            Player.Instance.Owner.ShowSling();

        }
        else if (Player.Instance.Owner.WeaponsComponent.CurrentWeapon == E_WeaponType.Bat)
        {
            Player.Instance.Owner.ShowBat();
        }
        else if (Player.Instance.Owner.WeaponsComponent.CurrentWeapon == E_WeaponType.ThrowPlayer)
        {
            ShowUseObj();

        }


    }

    /// <summary>
    /// The common HUD is built only when gameData.IsTutorial is true. Before that (the first-run
    /// tutorial) only the joystick is shown and the player freed, which the tutorial's first talk
    /// waits for; its steps bring in the arrow and minimap.
    /// </summary>
    void UINormalInit()
    {

        if (!AppManager.Instance.StoreManager.gameData.IsTutorial)
        {
            Player.Instance.SetActive();
            return;
        }






        ShowArrow();
        MiniMapManager.Instance.ShowInit();
        ShowCommonUI();

    }


    /// <summary>
    /// Same as SetAllButton, but it skips Greet, Gift, Kiss and Provoke, so those four buttons keep
    /// their state while the weapon layout is swapped.
    /// </summary>
    public void SetAllButtonInChangeWeapon(bool active)
    {
        int len = dialogGame.ButtonArry.Length;
        for (int i = 0; i < len; i++)
        {
            if (i == (int)E_ButtonType.Greet || i == (int)E_ButtonType.Gift || i == (int)E_ButtonType.Kiss || i == (int)E_ButtonType.Provoke)
            {
                continue;
            }
            if (dialogGame.ButtonArry[i] != null)
            {
                dialogGame.ButtonArry[i].SetActiveRecursively(active);
            }
        }
    }
    /// <summary>
    /// Toggles every non-null slot directly instead of going through SetButtonType. The IsHideInit
    /// gate and the drink count refresh therefore do not apply, and Greet, Gift, Kiss and Provoke
    /// are included.
    /// </summary>
    public void SetAllButton(bool active)
    {
        int len = dialogGame.ButtonArry.Length;
        for (int i = 0; i < len; i++)
        {

            if (dialogGame.ButtonArry[i] != null)
            {
                dialogGame.ButtonArry[i].SetActiveRecursively(active);
            }
        }
    }

    /// <summary>
    /// The drink button stays hidden until the low-health drink tutorial in CheckUpdate has set
    /// TutorialDrink.
    /// </summary>
    public void ShowDrink()
    {
        if (AppManager.Instance.StoreManager.gameData.TutorialDrink)
        {
            SetButtonType(E_ButtonType.Drink, true);
        }

    }

    public void ShowBoxing()
    {
        // Weapon layouts first clear every button except Greet, Gift, Kiss and Provoke, then add
        // their own. The next weapon offered is sling if it is unlocked, then bat.
        SetAllButtonInChangeWeapon(false);
        ShowDrink();
        SetButtonType(E_ButtonType.Attack, true);
        SetButtonType(E_ButtonType.Jump, true);
        if (!AppManager.Instance.StoreManager.gameData.LockSling)
        {
            ShowNextSling();
        }
        else if (!AppManager.Instance.StoreManager.gameData.LockBat)
        {
            ShowNextBat();
        }
    }


    /// <summary>
    /// The sling aim follows the player's IsAimView flag. The next weapon offered is bat if it is
    /// unlocked, otherwise boxing.
    /// </summary>
    public void ShowUseSling()
    {
        SetAllButtonInChangeWeapon(false);
        SetButtonType(E_ButtonType.Shot, true);
        SetButtonType(E_ButtonType.ChangeView, true);
        SetButtonType(E_ButtonType.WeaponChange, true);
        ShowDrink();
        if (Player.Instance.Owner.BlackBoard.IsAimView)
        {
            slingAim.SetActiveRecursively(true);
        }
        else
        {
            slingAim.SetActiveRecursively(false);
        }

        if (!AppManager.Instance.StoreManager.gameData.LockBat)
        {
            ShowNextBat();
        }
        else
        {
            ShowNextBox();
        }

    }


    /// <summary>
    /// With the bat layout, the next weapon offered is always boxing.
    /// </summary>
    public void ShowBat()
    {
        SetAllButtonInChangeWeapon(false);
        SetButtonType(E_ButtonType.Attack, true);
        ShowDrink();
        SetButtonType(E_ButtonType.Jump, true);
        SetButtonType(E_ButtonType.WeaponChange, true);
        ShowNextBox();
    }

    /// <summary>
    /// Each ShowNext method hides two of the three weaponSprite entries. This one leaves index 2,
    /// ShowNextBox leaves 0, and ShowNextSling leaves 1.
    /// </summary>
    public void ShowNextBat()
    {
        NextWeapon = E_WeaponType.Bat;

        SetButtonType(E_ButtonType.WeaponChange, true);
        weaponSprite[1].SetActiveRecursively(false);
        weaponSprite[0].SetActiveRecursively(false);
    }

    public void ShowNextBox()
    {
        NextWeapon = E_WeaponType.Boxing;
        SetButtonType(E_ButtonType.WeaponChange, true);
        weaponSprite[1].SetActiveRecursively(false);
        weaponSprite[2].SetActiveRecursively(false);
    }


    public void ShowNextSling()
    {

        NextWeapon = E_WeaponType.Sling;
        SetButtonType(E_ButtonType.WeaponChange, true);
        weaponSprite[0].SetActiveRecursively(false);
        weaponSprite[2].SetActiveRecursively(false);
    }

    /// <summary>
    /// Unlike the other weapon layouts, this clears every button, including Greet, Gift, Kiss and
    /// Provoke.
    /// </summary>
    public void ShowUseObj()
    {
        SetAllButton(false);
        SetButtonType(E_ButtonType.Shot, true);
        SetButtonType(E_ButtonType.WeaponChange, true);
        ShowDrink();
        ShowNextBox();
    }

    bool isShowDodge = false;
    /// <summary>
    /// Returns early if Drop is active, in Tutorial mode, if already shown, or if time is not at
    /// normal speed. Otherwise it hides the jump and social buttons. Dodge and Disrupt appear only
    /// when boxing, but isShowDodge is set for any weapon, so HideDodge will still run later.
    /// </summary>
    public void ShowDodge()
    {
        if (IsButtonActive(E_ButtonType.Drop))
        {
            return;
        }
        if (AppManager.Instance.ModeManager.ModeType == E_GameMode.Tutorial)
        {
            return;
        }
        if (isShowDodge)
        {
            return;
        }
        if (Time.timeScale != 1.0f)
        {
            return;
        }

        isShowDodge = true;
        SetButtonType(E_ButtonType.Jump, false);
        SetButtonType(E_ButtonType.Interaction, false);
        SetButtonType(E_ButtonType.Greet, false);
        SetButtonType(E_ButtonType.Provoke, false);
        SetButtonType(E_ButtonType.Kiss, false);
        SetButtonType(E_ButtonType.Gift, false);

        if (Player.Instance.Owner.WeaponsComponent.CurrentWeapon == E_WeaponType.Boxing)
        {
            SetButtonType(E_ButtonType.Dodge, true);
            SetButtonType(E_ButtonType.Disrupt, true);
        }
    }

    /// <summary>
    /// Jump is restored only for boxing, matching ShowDodge, which offers Dodge and Disrupt only
    /// for boxing.
    /// </summary>
    public void HideDodge()
    {
        if (!isShowDodge)
        {
            return;
        }
        if (AppManager.Instance.ModeManager.ModeType == E_GameMode.Tutorial)
        {
            return;
        }
        isShowDodge = false;
        if (Player.Instance.Owner.WeaponsComponent.CurrentWeapon == E_WeaponType.Boxing)
        {
            SetButtonType(E_ButtonType.Jump, true);
        }
        SetButtonType(E_ButtonType.Dodge, false);
        SetButtonType(E_ButtonType.Disrupt, false);
    }

    public void ShowPortal()
    {
        SetButtonType(E_ButtonType.Portal, true);
    }

    public void HidePortal()
    {
        SetButtonType(E_ButtonType.Portal, false);
    }

    /// <summary>
    /// An active Check button blocks Pick. Pick is also withheld before MainNum 2 and outside
    /// Normal mode.
    /// </summary>
    public void ShowPick()
    {


        if (IsButtonActive(E_ButtonType.Check))
        {
            return;
        }

        if (AppManager.Instance.StoreManager.gameData.MainNum < 2)
        {
            return;
        }
        if (AppManager.Instance.ModeManager.ModeType != E_GameMode.Normal)
        {
            return;
        }

        SetButtonType(E_ButtonType.Pick, true);
    }

    public void HidePick()
    {
        SetButtonType(E_ButtonType.Pick, false);
    }

    /// <summary>
    /// Each gate returns quietly. The button is shown only in Normal mode, from MainNum 2, with
    /// boxing equipped, and while Dodge is not shown.
    /// </summary>
    public void ShowInteraction()
    {
        if (AppManager.Instance.StoreManager.gameData.MainNum < 2)
        {
            return;
        }

        if (AppManager.Instance.ModeManager.ModeType != E_GameMode.Normal)
        {
            return;
        }

        if (Player.Instance.Owner.WeaponsComponent.CurrentWeapon != E_WeaponType.Boxing)
        {
            return;
        }

        if (IsButtonActive(E_ButtonType.Dodge))
        {
            return;
        }

        SetButtonType(E_ButtonType.Interaction, true);
    }

    public void HideInteraction()
    {
        if (interPress)
        {
            return;
        }
        SetButtonType(E_ButtonType.Interaction, false);
        SetButtonType(E_ButtonType.Greet, false);
        SetButtonType(E_ButtonType.Provoke, false);
        SetButtonType(E_ButtonType.Kiss, false);
        SetButtonType(E_ButtonType.Gift, false);
    }

    public void ShowShop()
    {
        SetButtonType(E_ButtonType.Shop, true);
    }

    public void HideShop()
    {
        SetButtonType(E_ButtonType.Shop, false);
    }


    /// <summary>
    /// Records the check type on the player and swaps the Pick button for the Check button.
    /// </summary>
    public void SetCheck(E_CheckType type)
    {
        Player.Instance.CheckType = type;
        SetButtonType(E_ButtonType.Pick, false);
        SetButtonType(E_ButtonType.Check, true);
    }
    /// <summary>
    /// The check is cleared only when the type matches the recorded one, so a hide request for a
    /// different type leaves the current Check button in place.
    /// </summary>
    public void HideCheck(E_CheckType type)
    {
        if (type == Player.Instance.CheckType)
        {
            Player.Instance.CheckType = E_CheckType.None;
            SetButtonType(E_ButtonType.Check, false);
        }
    }


    /// <summary>
    /// Creates a copy of the dialogText template under popupsRoot. It is set up and shown only if
    /// it carries a DialogText, and its completion callback dismisses it.
    /// </summary>
    public void ShowDialogText(string str)
    {
        GameObject dialogObj = Instantiate(dialogText);
        InitPopupObj(dialogObj, popupsRoot);
        DialogText notice = dialogObj.GetComponent<DialogText>();
        if (notice != null)
        {
            notice.Setup(str, TextBringInComplete);
            notice.Show();
        }
    }

    private void TextBringInComplete(ControlStateController entryController)
    {
        entryController.Dismiss();
    }



    /// <summary>
    /// Resets the local transform after reparenting. When an AdjustPositionX is present, its Awake
    /// is called again under the new parent and localScale is not reset; otherwise scale is set to
    /// one.
    /// </summary>
    private void InitPopupObj(GameObject obj, Transform parent)
    {
        obj.transform.parent = parent;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        if (obj.GetComponent<AdjustPositionX>() != null)
        {
            obj.GetComponent<AdjustPositionX>().Awake();
        }
        else
        {
            obj.transform.localScale = Vector3.one;
        }
    }
}
