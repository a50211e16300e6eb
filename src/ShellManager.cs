/*
 * Root UI controller that lives across scene loads and owns every shell menu, header and popup
 * dialog of the game. Awake keeps a single instance, initialises all menus, may reset saved
 * progress on the lowest quality setting, and then loads the scene stored in the player's save
 * data. SetActiveMenu swaps one menu for another and syncs the headers, sub-headers, top menu and
 * platform feature view. The Show* methods build dialogs from prefabs under popupsRoot. ShowTalk
 * and AddTalkDialog step through an NPC conversation and hold its progress in fields shared
 * between calls. ProposeClick limits how fast clicks can open menus.
 */
using UnityEngine;
using System;

public class ShellManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake to run and left in place for later scenes. Later copies of the object
    /// destroy themselves, so other code reaches the shell through this field.
    /// </summary>
    public static ShellManager Instance;

    private Collider lastClickCollider;

    /// <summary>
    /// Parent transform for every dialog built by the Show* methods. InitPopupObj places each new
    /// popup at this transform's origin.
    /// </summary>
    public Transform popupsRoot;

    public GameObject UICamera;
    public GameObject Loading;

    public GameObject DialogBiology;
    public GameObject DialogChemistry;
    public GameObject DialogEnglish;
    public GameObject DialogRocketCar;
    public GameObject DialogSetting;
    public GameObject DialogUpgrade;
    public GameObject DialogUpgradeDone;
    public GameObject DialogGetInventory;
    /// <summary>
    /// Prefabs indexed by sale id. ShowDialogSale uses its id argument directly as the index, so
    /// every id passed in must be a valid index into this array.
    /// </summary>
    public GameObject[] DialogSale;
    public GameObject DialogVendingMachine;
    public GameObject DialogCollect;
    public GameObject DialogPurchase;
    public GameObject DialogCarTutorial;
    public GameObject DialogQuery;
    public GameObject DialogCarEnd;
    public GameObject DialogChemistryTutorial;
    public GameObject DialogBiologyTutorial;
    public GameObject DialogMissionEnd;
    public GameObject DialogClassEnd;
    public GameObject DialogMissionFail;
    public GameObject DialogClassFail;
    public GameObject DialogSendGift;
    public GameObject DialogDailyBonus;
    public GameObject DialogExitGame;
    public GameObject DialogCredits;
    public GameObject DialogRate;
    public GameObject DialogGetPiece;
    public GameObject DialogRespect;
    public GameObject DialogGetDeathBox;
    public GameObject DialogGetGift;
    public GameObject DialogLevel;
    public GameObject DialogLevelUp;
    public GameObject DialogAddProp;
    public GameObject DialogUnLockCollect;
    public GameObject DialogTutorialRespect;
    public GameObject DialogAds;

    public ShellMenu TopMenu;
    public ShellMenu MainMenu;
    public ShellMenu TaskMissionMenu;
    public ShellMenu TaskSideMenu;
    public ShellMenu TaskClassMenu;
    public ShellMenu TaskRespectMenu;
    public ShellMenu InventoryMenu;
    public ShellMenu InventoryItemMenu;
    public ShellMenu BlankMenu;
    public TalkMenu TalkMenu;
    public TutorialMenu TutorialMenu;

    /// <summary>
    /// Every menu in this array is initialised once by MenuInit when the singleton is created. Null
    /// entries are skipped by InitMenu.
    /// </summary>
    public ShellMenu[] AllMenu;
    public LevelData LevelData;


    /// <summary>
    /// The active menu and headers are runtime state only. They start null on each run, and
    /// IsBuyMenu counts a null menu as a buy menu.
    /// </summary>
    [NonSerialized]
    public ShellMenu activeMenu = null;
    [NonSerialized]
    public ShellHeader activeHeader = null;
    [NonSerialized]
    public ShellHeader activeSubHeader = null;

    /// <summary>
    /// Holds -1 until the first accepted click, and ProposeClick treats that value as "no click
    /// yet". Because MinumumClickDelay is NonSerialized, it starts at 1 second no matter what the
    /// inspector shows.
    /// </summary>
    private float lastClickTime = -1f;
    [NonSerialized]
    public float MinumumClickDelay = 1f;

    /// <summary>
    /// Conversation state shared by ShowTalk, AddTalkDialog, KissTalk and EndTalk. Starting a new
    /// talk overwrites it, so only one conversation can run at a time.
    /// </summary>
    TalkText[] talkArry;
    int nowTalk = 0;
    System.Action EndTalkAction;
    GameObject talkNpc;

    /// <summary>
    /// Number of entries AddTalkDialog shows before it ends the talk. It can be smaller than
    /// talkArry.Length, as for talk id 0.
    /// </summary>
    int talkLen;
    int talkId;

    /// <summary>
    /// Only the first instance initialises and survives scene changes. Awake then immediately loads
    /// the scene whose build index equals the saved playerBaseData.Type, so this object must sit in
    /// the scene that boots first.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            InitFirst();
            // On the Worst quality setting, saved progress is rolled back before the scene is
            // loaded. Base player data is re-initialised unless the saved scene is SCHOOL, and the
            // result is saved at once.
            if (QualityManager.CurrentQuality == Quality.Worst)
            {
                if (AppManager.Instance.StoreManager.playerBaseData.Type != E_SceneType.SCHOOL)
                {
                    AppManager.Instance.StoreManager.playerBaseData.Init();
                }
                // Any main-task number of 3 or more is forced to 22. For example, a save at 5
                // becomes 22, a save at 2 stays 2, and a save at 22 needs no write.
                if (AppManager.Instance.StoreManager.gameData.MainNum >= 3 && AppManager.Instance.StoreManager.gameData.MainNum != 22)
                {
                    AppManager.Instance.StoreManager.gameData.MainNum = 22;
                }
                AppManager.Instance.StoreManager.Save();
            }
            // The scene enum value is cast straight to a build index, so the E_SceneType values
            // must match the build order of the scenes.
            Application.LoadLevel((int)AppManager.Instance.StoreManager.playerBaseData.Type);
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // A copy brought in by a reloaded scene is removed at once, so the persistent instance
            // keeps its menus and state.
            DestroyImmediate(gameObject);
        }
    }

    /// <summary>
    /// Back-key handling is polled every frame while the BackKeyManager instance exists.
    /// </summary>
    void Update()
    {
        if (BackKeyManager.Instance != null)
        {
            BackKeyManager.Instance.CheckBackKey();
        }

    }

    public void InitFirst()
    {
        GlobalDefine.Init();
        MenuInit();
    }

    private void MenuInit()
    {
        for (int i = 0; i < AllMenu.Length; i++)
        {
            InitMenu(AllMenu[i]);
        }
    }

    /// <summary>
    /// Each menu is brought in immediately, so Init runs while its controller is in the shown
    /// state, and is then dismissed immediately. As a result, every menu starts hidden. Menus
    /// without a controller are only initialised.
    /// </summary>
    private void InitMenu(ShellMenu menu)
    {
        if (menu != null)
        {
            if (menu.Controller != null)
            {
                menu.Controller.BringInImmediate();
            }
            menu.Init();
            if (menu.Controller != null)
            {
                menu.Controller.DismissImmediate();
            }
        }
    }

    public void Init()
    {
        HideLoading();
        UIPlaying.Instance.ShowInit();
    }

    public void ShowLoading()
    {
        MiniMapManager.Instance.ShowLoading();
    }

    /// <summary>
    /// The loading object is hidden by moving it to (0, 1000, 0), not by deactivating it.
    /// </summary>
    public void HideLoading()
    {
        Loading.transform.position = new Vector3(0, 1000, 0);
    }

    /// <summary>
    /// Turning the UI camera hierarchy off and back on in the same call re-runs its enable logic.
    /// </summary>
    public void RefreshCamera()
    {
        UICamera.SetActiveRecursively(false);
        UICamera.SetActiveRecursively(true);
    }

    /// <summary>
    /// A null newActive does nothing. Otherwise the old menu exits, the new one enters, and
    /// headers, sub-headers, the feature view and the top menu are updated to match. Passing the
    /// menu that is already active runs its OnExit then OnEnter, which the inventory handlers use
    /// to refresh it after changing its Type.
    /// </summary>
    public void SetActiveMenu(ShellMenu newActive, bool dontSlide = false)
    {
        // Buy-menu status has to be read before activeMenu changes, so the feature view is only
        // toggled when that status changes.
        bool wasBuyMenu = IsBuyMenu();
        if (newActive != null)
        {
            //设置旧的Menu的状态改变
            if (activeMenu != null)
            {
                activeMenu.OnExit();
                if (activeMenu.Controller != null)
                {
                    // When dontSlide is true, the controller's Dismiss/BringIn are used. When it
                    // is false, the Immediate variants are used. The same rule applies to the new
                    // menu below.
                    if (dontSlide)
                    {
                        activeMenu.Controller.Dismiss();
                    }
                    else
                    {
                        activeMenu.Controller.DismissImmediate();
                    }
                }
            }

            //设置活跃菜单
            activeMenu = newActive;


            //设置新的Menu状态改变
            bool isBuyMenu = IsBuyMenu();
            //FeatureView的显示
            if (wasBuyMenu != isBuyMenu)
            {
                // Entering an inventory, blank or null menu hides the platform feature view, and
                // leaving one shows it again. For example, going from MainMenu to InventoryMenu
                // calls HideFeatureView once.
                if (isBuyMenu)
                {
                    Platform.HideFeatureView();
                }
                else
                {
                    ShowFeatureView();
                }
            }
            else
            {
                // If both menus are non-buy menus, the feature view is shown again on every
                // switch. If both are buy menus, it is left as it is.
                if (!isBuyMenu)
                {
                    ShowFeatureView();
                }
            }

            if (activeMenu != null)
            {
                if (activeMenu.Controller != null)
                {
                    if (dontSlide)
                    {
                        activeMenu.Controller.BringIn();
                    }
                    else
                    {
                        activeMenu.Controller.BringInImmediate();
                    }
                }
                activeMenu.OnEnter();
            }

            //设置新的Header和SubHeader状态
            //改变Header
            if (activeHeader != activeMenu.header)
            {
                // This block is only reached when the new menu uses a different header. A header
                // shared by both menus stays up without OnExit or OnEnter being called, and only
                // its tab index changes below.
                if (activeHeader != null)
                {
                    activeHeader.OnExit();
                    if (activeHeader.Controller != null)
                    {
                        activeHeader.Controller.Dismiss();
                    }
                }
                activeHeader = activeMenu.header;
                if (activeHeader != null)
                {
                    activeHeader.OnEnter();
                    if (activeHeader.Controller != null)
                    {
                        activeHeader.Controller.BringIn();
                    }
                }
            }
            //改变subHeader
            if (activeSubHeader != activeMenu.subHeader)
            {
                if (activeSubHeader != null)
                {
                    activeSubHeader.OnExit();
                    if (activeSubHeader.Controller != null)
                    {
                        activeSubHeader.Controller.Dismiss();
                    }
                }
                activeSubHeader = activeMenu.subHeader;
                if (activeSubHeader != null)
                {
                    activeSubHeader.OnEnter();
                    if (activeSubHeader.Controller != null)
                    {
                        activeSubHeader.Controller.BringIn();
                    }
                }
            }

            // The tab index is set on every switch, even when the header itself did not change.
            // Two menus that share a header therefore still highlight their own tab.
            if (activeHeader != null)
            {
                activeHeader.SetActiveTabIndex(activeMenu.headerIndex);
            }
            if (activeSubHeader != null)
            {
                activeSubHeader.SetActiveTabIndex(activeMenu.subHeaderIndex);
            }

            (TopMenu as TopMenu).ChangeMenu(activeMenu == MainMenu);
        }
    }


    /// <summary>
    /// Accepts a click if none has been accepted yet, if at least MinumumClickDelay seconds of real
    /// time have passed, or if the same non-null collider is clicked again. For example, with the
    /// last click at 10.0 and a delay of 1, a click at 10.4 is rejected and a click at 11.0 is
    /// accepted. All callers in this file pass null, so for them only the time rule applies.
    /// </summary>
    public bool ProposeClick(Collider collider = null)
    {
        float time = Time.realtimeSinceStartup;
        // realtimeSinceStartup is used, so the delay still runs while timeScale is 0.
        if (lastClickTime == -1f || lastClickTime + MinumumClickDelay <= time || (collider == lastClickCollider && collider != null))
        {
            lastClickTime = time;
            lastClickCollider = collider;
            return true;
        }
        Debug.Log("This click was too fast, skipping...");
        return false;
    }

    // start and executed when Restart
    public void HideInRestartMission()
    {
        // Turns the game camera back on, hides the minimap and the feature view, and restores
        // normal time speed for the restarted mission.
        GameCamera.Instance.MainCamera.gameObject.SetActiveRecursively(true);
        MiniMapManager.Instance.HideMap();
        Platform.HideFeatureView();
        Time.timeScale = 1;
    }

    // start and executed when Continue
    public void HideMainMenu()
    {
        // Returns control to the player and brings back the in-game HUD. The menus themselves are
        // dismissed by the caller, as BackPressed does.
        Player.Instance.SetActive();
        GameCamera.Instance.MainCamera.gameObject.SetActiveRecursively(true);
        UIPlaying.Instance.ShowInit();
        MiniMapManager.Instance.HideMap();
        Platform.HideFeatureView();
    }

    // start and executed when Pause or Menu
    public void ShowMainMenu()
    {
        // In tutorial mode the pause menu cannot be opened at all, and no sound plays.
        if (AppManager.Instance.ModeManager.ModeType == E_GameMode.Tutorial)
        {
            return;
        }
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        if (AppManager.Instance.ModeManager.ModeType != E_GameMode.Normal)
        {
            // Outside Normal mode, the pause is logged with a two-part level label. Targets below
            // 20 map to "0-(n+1)" and the rest to "1-(n-19)": target 5 gives "0-6" and target 20
            // gives "1-1". A negative target logs nothing.
            int targetNum = AppManager.Instance.GetTargtNum();
            if (targetNum >= 0)
            {
                if (targetNum < 20)
                {
                    Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelPause, "0-" + (targetNum + 1));
                }
                else
                {
                    Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelPause, "1-" + (targetNum - 19));
                }
            }
        }


        // On the first pause after install, the daily bonus dialog is shown instead of the feature
        // view, if the platform reports a bonus count. The flag is cleared first, so this happens
        // once.
        if (GlobeData.isFirstInstallShowDaily && Platform.GetBonusCount() != -1)
        {
            GlobeData.isFirstInstallShowDaily = false;
            Instance.ShowDialogDailyBonus();
        }
        else
        {
            Platform.ShowFeatureView();
        }
        Player.Instance.SetUnActive();
        // A full-screen ad plays only if the cooldown has passed and the rate setting is on. The
        // next allowed time is then pushed GlobeData.adsTime seconds past the current level time.
        if (AppManager.Instance.AdsTime < Time.timeSinceLevelLoad && AppManager.Instance.StoreManager.settingData.rate)
        {
            AppManager.Instance.AdsTime = Time.timeSinceLevelLoad + GlobeData.adsTime;
            Platform.ShowFullScreenSmall();
        }

        // activeMenu is assigned directly rather than through SetActiveMenu. The previous menu
        // gets no OnExit, headers are not touched, and the top menu and main menu slide in with
        // their controllers' BringIn.
        activeMenu = MainMenu;
        TopMenu.Controller.BringIn();
        TopMenu.OnEnter();
        activeMenu.Controller.BringIn();
        activeMenu.OnEnter();
    }

    public void ShowMainMenuAfterFail()
    {
        // Same ad cooldown as ShowMainMenu, but without the rate-setting check, button sound or
        // player deactivation.
        if (AppManager.Instance.AdsTime < Time.timeSinceLevelLoad)
        {
            AppManager.Instance.AdsTime = Time.timeSinceLevelLoad + GlobeData.adsTime;
            Platform.ShowFullScreenSmall();
        }
        activeMenu = MainMenu;
        TopMenu.Controller.BringIn();
        TopMenu.OnEnter();
        activeMenu.Controller.BringIn();
        activeMenu.OnEnter();
    }

    //各种选项
    //Mission
    public void TaskMissionPressed()
    {
        if (TaskMissionMenu != activeMenu)
        {
            // The mission and side tabs pass dontSlide as true, so their controllers use
            // Dismiss/BringIn. The other tab handlers use the default of false.
            if (ProposeClick(null))
            {
                AudioManager.Instance.PlaySound(SoundIds.Button_click);
                SetActiveMenu(TaskMissionMenu, true);
            }
        }
    }

    //Side
    public void TaskSidePressed()
    {
        if (TaskSideMenu != activeMenu)
        {
            if (ProposeClick(null))
            {
                AudioManager.Instance.PlaySound(SoundIds.Button_click);
                SetActiveMenu(TaskSideMenu, true);
            }
        }
    }

    //Class
    public void TaskClassPressed()
    {
        if (TaskClassMenu != activeMenu)
        {
            if (ProposeClick(null))
            {
                AudioManager.Instance.PlaySound(SoundIds.Button_click);
                SetActiveMenu(TaskClassMenu);
            }
        }
    }
    //Respect
    public void TaskRespectPressed()
    {
        if (TaskRespectMenu != activeMenu)
        {
            if (ProposeClick(null))
            {
                AudioManager.Instance.PlaySound(SoundIds.Button_click);
                SetActiveMenu(TaskRespectMenu);
            }
        }
    }
    //Inventory
    public void InventoryPressed()
    {
        if (InventoryMenu != activeMenu)
        {
            if (ProposeClick(null))
            {
                AudioManager.Instance.PlaySound(SoundIds.Button_click);
                // Opening the inventory starts on hats while gloves are locked, and on gloves
                // otherwise.
                if (AppManager.Instance.StoreManager.gameData.LockGloves)
                {
                    (InventoryMenu as InventoryMenu).Type = E_InventoryType.HAT;
                }
                else
                {
                    (InventoryMenu as InventoryMenu).Type = E_InventoryType.GLOVES;
                }
                SetActiveMenu(InventoryMenu);
            }
        }
    }
    //Inventory - boxgloves
    public void InventoryBoxingPressed()
    {
        // The click is accepted before the lock is checked, so tapping a locked gloves tab still
        // starts the click delay and blocks other buttons for MinumumClickDelay.
        if (ProposeClick(null))
        {
            if (AppManager.Instance.StoreManager.gameData.LockGloves)
            {
                return;
            }
            AudioManager.Instance.PlaySound(SoundIds.Button_click);
            if (InventoryMenu != activeMenu)
            {
                (InventoryMenu as InventoryMenu).Type = E_InventoryType.GLOVES;
                SetActiveMenu(InventoryMenu);
            }
            else
            {
                // When the inventory is already open, switching to another item type re-enters the
                // same menu through SetActiveMenu so it rebuilds for the new Type. Tapping the
                // type already shown does nothing besides the sound.
                if ((InventoryMenu as InventoryMenu).Type != E_InventoryType.GLOVES)
                {
                    (InventoryMenu as InventoryMenu).Type = E_InventoryType.GLOVES;
                    SetActiveMenu(InventoryMenu);
                }
            }
        }
    }
    //Inventory - sling
    public void InventorySlingPressed()
    {
        if (ProposeClick(null))
        {
            if (AppManager.Instance.StoreManager.gameData.LockSling)
            {
                return;
            }
            AudioManager.Instance.PlaySound(SoundIds.Button_click);
            if (InventoryMenu != activeMenu)
            {
                (InventoryMenu as InventoryMenu).Type = E_InventoryType.SLING;
                SetActiveMenu(InventoryMenu);
            }
            else
            {
                if ((InventoryMenu as InventoryMenu).Type != E_InventoryType.SLING)
                {
                    (InventoryMenu as InventoryMenu).Type = E_InventoryType.SLING;
                    SetActiveMenu(InventoryMenu);
                }
            }
        }
    }

    //内部menu 子选项
    //InventoryItem
    public void InventoryItemPressed()
    {
        if (InventoryItemMenu != activeMenu)
        {
            if (ProposeClick(null))
            {
                AudioManager.Instance.PlaySound(SoundIds.Button_click);
                SetActiveMenu(InventoryItemMenu);
            }
        }
    }
    //Inventory - hat
    public void InventoryHatPressed()
    {
        // Hats have no lock check. When the menu is already on hats, no click is consumed and no
        // sound plays.
        if (InventoryMenu != activeMenu)
        {
            if (ProposeClick(null))
            {
                AudioManager.Instance.PlaySound(SoundIds.Button_click);
                (InventoryMenu as InventoryMenu).Type = E_InventoryType.HAT;
                SetActiveMenu(InventoryMenu);
            }
        }
        else
        {
            if ((InventoryMenu as InventoryMenu).Type != E_InventoryType.HAT)
            {
                if (ProposeClick(null))
                {
                    AudioManager.Instance.PlaySound(SoundIds.Button_click);
                    (InventoryMenu as InventoryMenu).Type = E_InventoryType.HAT;
                    SetActiveMenu(InventoryMenu);
                }
            }
        }

    }

    //InventoryBat
    public void InventoryBatPressed()
    {
        // As with gloves and sling, the click is consumed before the lock check. The sound plays
        // only when the menu or type actually changes.
        if (ProposeClick(null))
        {
            if (AppManager.Instance.StoreManager.gameData.LockBat)
            {
                return;
            }
            if (InventoryMenu != activeMenu)
            {
                AudioManager.Instance.PlaySound(SoundIds.Button_click);
                (InventoryMenu as InventoryMenu).Type = E_InventoryType.BAT;
                SetActiveMenu(InventoryMenu);
            }
            else
            {
                if ((InventoryMenu as InventoryMenu).Type != E_InventoryType.BAT)
                {
                    AudioManager.Instance.PlaySound(SoundIds.Button_click);
                    (InventoryMenu as InventoryMenu).Type = E_InventoryType.BAT;
                    SetActiveMenu(InventoryMenu);
                }
            }
        }

    }

    //Dialog - Tutorial - Respect
    public void ShowDialogTutorialRespect()
    {
        // Every dialog method follows the same steps: instantiate the prefab, attach it under
        // popupsRoot, fetch the expected component, configure it, then Show. If the prefab lacks
        // that component, the instance stays attached but is never shown.
        GameObject go = Instantiate(DialogTutorialRespect);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogTutorialRespect>();
        if (data != null)
        {
            data.Set();
            data.Show();
        }
    }

    //Dialog - UnLockCollect
    public void ShowDialogUnLockCollect()
    {
        GameObject go = Instantiate(DialogUnLockCollect);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogUnLockCollect>();
        if (data != null)
        {
            data.Show();
        }
    }

    //Dialog - AddProp
    public void ShowDialogAddProp(int id)
    {
        GameObject go = Instantiate(DialogAddProp);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogAddProp>();
        if (data != null)
        {
            // These reward popups get TextBringInComplete as their callback. The controller they
            // pass back is dismissed as soon as it has come in.
            data.Set(id, TextBringInComplete);
            data.Show();
        }
    }

    //Dialog - LevelUp
    public void ShowDialogLevelUp()
    {
        // The pending level-up flag is cleared before the dialog is built, so a later check of
        // IsShowLevelUp will not open it twice.
        AppManager.Instance.IsShowLevelUp = false;
        GameObject go = Instantiate(DialogLevelUp);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogLevelUp>();
        if (data != null)
        {
            data.Set();
            data.Show();
        }
    }

    //Dialog - Level
    public void ShowDialogLevel()
    {
        GameObject go = Instantiate(DialogLevel);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogLevel>();
        if (data != null)
        {
            data.Set();
            data.Show();
        }
    }

    //Dialog - GetGift
    public void ShowDialogGetGift(int likeNum, int repuType, int reputNum)
    {
        GameObject go = Instantiate(DialogGetGift);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogGetGift>();
        if (data != null)
        {
            data.Setup(likeNum, repuType, reputNum, TextBringInComplete);
            data.Show();
        }
    }

    //Dialog - GetDeathBox
    public void ShowDialogGetDeathBox(int id, int num)
    {
        GameObject go = Instantiate(DialogGetDeathBox);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogGetDeathBox>();
        if (data != null)
        {
            data.Set(id, num, TextBringInComplete);
            data.Show();
        }
    }

    /// <summary>
    /// Callback for popups that dismiss themselves: it dismisses whichever controller the dialog
    /// hands back.
    /// </summary>
    private void TextBringInComplete(ControlStateController entryController)
    {
        entryController.Dismiss();
    }

    //Dialog - Respect
    public void ShowDialogRespect(int id, int num)
    {
        GameObject go = Instantiate(DialogRespect);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogRespect>();
        if (data != null)
        {
            data.Setup(id, num, TextBringInComplete);
            data.Show();
        }
    }

    //Dialog - GetPiece
    public void ShowDialogGetPiece(int id)
    {
        // Only one piece popup is kept on top of the back-key stack. If the top entry is a
        // DialogGetPiece, it is closed. Any other entry is pushed back unchanged before the new
        // popup opens.
        BackKeyManager.PopupStruct topPopup = BackKeyManager.Instance.PopFromStack();

        if (topPopup != null && topPopup._type == "DialogGetPiece")
        {
            topPopup._obj.GetComponent<DialogGetPiece>().Close();
        }
        else if (topPopup != null)
        {
            BackKeyManager.Instance.PushToStack(topPopup._type, topPopup._obj);
        }
        GameObject go = Instantiate(DialogGetPiece);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogGetPiece>();
        if (data != null)
        {
            data.Set(id);
            data.Show();
        }
    }

    //Dialog - Rate
    public void ShowDialogRate()
    {
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        GameObject go = Instantiate(DialogRate);
        InitPopupObj(go, popupsRoot);
        // The rate prefab is driven by the DialogQuery component, with Rate as the action it
        // calls.
        var data = go.GetComponent<DialogQuery>();
        if (data != null)
        {
            data.Set(E_QuertyType.Rate, Rate);
            data.Show();
        }
    }

    public void Rate()
    {
        Platform.Rating();
    }

    //Dialog - Credits
    public void ShowDialogCredits()
    {
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        GameObject go = Instantiate(DialogCredits);
        InitPopupObj(go, popupsRoot);
        // Credits need no setup, so only the UIDialog component is fetched and shown.
        var data = go.GetComponent<UIDialog>();
        if (data != null)
        {
            data.Show();
        }
    }

    //Dialog - ExitGame
    public void ShowDialogExitGame()
    {
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        GameObject go = Instantiate(DialogExitGame);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogExitGame>();
        if (data != null)
        {
            data.Setup();
            data.Show();
        }
    }

    //Dialog - DailyBonus
    public void ShowDialogDailyBonus()
    {
        // Nothing is shown, not even the click sound, when the platform returns -1 for server
        // time.
        if (Platform.GetServerTime() == -1)
        {
            return;
        }
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        GameObject go = Instantiate(DialogDailyBonus);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogDailyBonus>();
        if (data != null)
        {
            data.Setup();
            data.Show();
        }
    }

    //Dialog - SendGift
    public void ShowDialogSendGift(Action action)
    {
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        GameObject go = Instantiate(DialogSendGift);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogSendGift>();
        if (data != null)
        {
            data.Set(action);
            data.Show();
        }
    }

    //Dialog - MissionFail
    public void ShowDialogMissionFail(int level, E_TaskType type, bool isDeath, bool isGame, Action action)
    {
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        GameObject go = Instantiate(DialogMissionFail);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogMissionFail>();
        if (data != null)
        {
            data.Set(level, type, isDeath, isGame, action);
            data.Show();
        }
    }

    //Dialog - ClassFail
    public void ShowDialogClassFail(Action action)
    {
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        GameObject go = Instantiate(DialogClassFail);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogClassFail>();
        if (data != null)
        {
            data.Set(action);
            data.Show();
        }
    }

    //Dialog - ClassEnd
    public void ShowDialogClassEnd(int id, Action action)
    {
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        GameObject go = Instantiate(DialogClassEnd);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogClassEnd>();
        if (data != null)
        {
            data.Set(id, action);
            data.Show();
        }
    }

    //Dialog - Biology
    public void ShowDialogBiology()
    {
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        GameObject go = Instantiate(DialogBiology);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogBiology>();
        if (data != null)
        {
            data.Set();
            data.Show();
        }
    }

    //Dialog - RocketCar
    public void ShowDialogRocketCar()
    {
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        GameObject go = Instantiate(DialogRocketCar);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogRocketCar>();
        if (data != null)
        {
            data.Set();
            data.Show();
        }
    }

    //Dialog - English
    public void ShowDialogEnglish(int id)
    {
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        GameObject go = Instantiate(DialogEnglish);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogEnglish>();
        if (data != null)
        {
            data.Set(id);
            data.Show();
        }
    }

    //Dialog - Chemistry

    public void ShowDialogChemistry(int id)
    {
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        GameObject go = Instantiate(DialogChemistry);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogChemistry>();
        if (data != null)
        {
            data.Set(id);
            data.Show();
        }
    }

    //Dialog - Setting
    public void ShowDialogSetting()
    {
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        GameObject go = Instantiate(DialogSetting);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogSetting>();
        if (data != null)
        {
            data.Set();
            data.Show();
        }
    }

    //Dialog - Upgrade
    public void ShowDialogUpgrade(int index, E_InventoryType type, Action action)
    {
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        GameObject go = Instantiate(DialogUpgrade);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogUpgrade>();
        if (data != null)
        {
            data.Set(index, type, action);
            data.Show();
        }
    }

    //Dialog - UpgradeDone
    public void ShowDialogUpgradeDone(int id)
    {
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        GameObject go = Instantiate(DialogUpgradeDone);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogUpgradeDone>();
        if (data != null)
        {
            data.Set(id);
            data.Show();
        }
    }

    //Dialog - GetInventory
    public void ShowDialogGetInventory(int id, bool IsShow)
    {
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        GameObject go = Instantiate(DialogGetInventory);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogGetInventory>();
        if (data != null)
        {
            data.Set(id, IsShow);
            data.Show();
        }
    }

    //Dialog - Sale
    public void ShowDialogSale(int id)
    {
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        // The id both picks the prefab and is passed to the dialog. An id outside DialogSale's
        // bounds throws before anything is built.
        GameObject go = Instantiate(DialogSale[id]);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogSale>();
        if (data != null)
        {
            data.Set(id);
            data.Show();
        }
    }

    //Dialog - Purchase
    public void ShowDialogPurchase(ECurrencyType type, DialogVendingMachine dialog)
    {
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        GameObject go = Instantiate(DialogPurchase);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogPurchase>();
        if (data != null)
        {
            data.Setup(type, dialog);
            data.Show();
        }
    }

    //Dialog - Ads
    public void ShowDialogAds(Action action)
    {
        // This dialog and several that follow open without the button click sound.
        GameObject go = Instantiate(DialogAds);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogAds>();
        if (data != null)
        {
            data.Set(action);
            data.Show();
        }
    }

    //Dialog - VendingMachine
    public void ShowDialogVendingMachine()
    {
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        GameObject go = Instantiate(DialogVendingMachine);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogVendingMachine>();
        if (data != null)
        {
            data.Set();
            data.Show();
        }
    }

    //Dialog - Collect

    public void ShowDialogCollect(int id)
    {
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        GameObject go = Instantiate(DialogCollect);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogCollect>();
        if (data != null)
        {
            data.Set(id);
            data.Show();
        }
    }

    //Dialog - CarTutorial

    public void ShowDialogCarTutorial()
    {
        GameObject go = Instantiate(DialogCarTutorial);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogCarTutorial>();
        if (data != null)
        {
            data.Show();
        }
    }

    //Dialog - Query

    public void ShowDialogQueryBuyCollect(int id, Action action)
    {
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        GameObject go = Instantiate(DialogQuery);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogQuery>();
        if (data != null)
        {
            data.Set(id, action);
            data.Show();
        }
    }

    public void ShowDialogQuery(E_QuertyType type, Action action)
    {
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        GameObject go = Instantiate(DialogQuery);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogQuery>();
        if (data != null)
        {
            data.Set(type, action);
            data.Show();
        }
    }

    //Dialog - CarEnd

    public void ShowDialogCarEnd(int score, Action action)
    {
        GameObject go = Instantiate(DialogCarEnd);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogCarEnd>();
        if (data != null)
        {
            data.Set(score, action);
            data.Show();
        }
    }

    //Dialog - ChemistryTutorial

    public void ShowDialogChemistryTutorial()
    {
        GameObject go = Instantiate(DialogChemistryTutorial);
        InitPopupObj(go, popupsRoot);
        // The chemistry and biology tutorial prefabs share the DialogClassTutorial component and
        // differ only by prefab.
        var data = go.GetComponent<DialogClassTutorial>();
        if (data != null)
        {
            data.Set();
            data.Show();
        }
    }

    //Dialog - BiologyTutorial
    public void ShowDialogBiologyTutorial()
    {
        GameObject go = Instantiate(DialogBiologyTutorial);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogClassTutorial>();
        if (data != null)
        {
            data.Set();
            data.Show();
        }
    }

    //Dialog - MissionEnd
    public void ShowDialogMissionEnd(int level, E_TaskType type, Action action)
    {
        GameObject go = Instantiate(DialogMissionEnd);
        InitPopupObj(go, popupsRoot);
        var data = go.GetComponent<DialogMissionEnd>();
        if (data != null)
        {
            data.Set(level, type, action);
            data.Show();
        }
    }

    //各种 dialog

    /// <summary>
    /// Inits the popup GameObject so that it is anchored to the passed transform.
    /// </summary>
    /// <param name="obj">Obj.</param>
    /// <param name="parent">Parent.</param>
    void InitPopupObj(GameObject obj, Transform parent)
    {
        // Assigning transform.parent keeps the world transform, so local position and rotation are
        // reset afterwards to place the popup at the root's origin.
        obj.transform.parent = parent;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;

        // When AdjustPositionX is present, its Awake is called again by hand now that the popup
        // has a parent, and the local scale is left as parenting set it. Otherwise the scale is
        // reset to one.
        if (obj.GetComponent<AdjustPositionX>() != null)
        {
            obj.GetComponent<AdjustPositionX>().Awake();
        }
        else
        {
            obj.transform.localScale = Vector3.one;
        }

    }

    /// <summary>
    /// Inventory menus never show the feature view, even when SetActiveMenu asks for it.
    /// </summary>
    private void ShowFeatureView()
    {
        if (activeMenu == InventoryItemMenu || activeMenu == InventoryMenu)
        {

        }
        else
        {
            Platform.ShowFeatureView();
        }
    }

    /// <summary>
    /// Counts the inventory menus, the blank menu and no menu at all as buy menus. SetActiveMenu,
    /// ShowFeatureView and BackPressed rely on this grouping.
    /// </summary>
    public bool IsBuyMenu()
    {
        if (activeMenu == InventoryItemMenu || activeMenu == InventoryMenu)
        {
            return true;
        }
        if (activeMenu == null || activeMenu == BlankMenu)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Does nothing while no menu is active. Otherwise it switches to the blank menu, which hides
    /// the feature view, slides the top menu out and resumes the game world.
    /// </summary>
    public void RestartMission()
    {
        if (activeMenu != null)
        {
            SetActiveMenu(BlankMenu);
            TopMenu.Controller.Dismiss();
            HideInRestartMission();
        }
    }


    /// <summary>
    /// Switches to Normal mode before triggering the player's death handling. It is called by name
    /// through Invoke, so renaming it breaks BackPressed silently.
    /// </summary>
    private void AfterDeath()
    {
        AppManager.Instance.ModeManager.ModeType = E_GameMode.Normal;
        Player.Instance.Owner.PlayerDeath();
    }

    /// <summary>
    /// In game scenes, Back closes the pause menu, asks to exit when no real menu is open, and
    /// otherwise returns to MainMenu.
    /// </summary>
    public void BackPressed()
    {

        // Back is ignored in the menu scene.
        if (Application.loadedLevel == (int)E_SceneType.MENU)
        {
            return;
        }
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        // Closing the pause menu clears activeMenu, so the next Back press opens the exit dialog
        // until a menu is shown again.
        if (activeMenu == MainMenu)
        {
            MainMenu.OnExit();
            MainMenu.Controller.Dismiss();
            TopMenu.Controller.Dismiss();
            activeMenu = null;
            HideMainMenu();

            if (!Player.Instance.Owner.IsAlive)
            {
                // If the player died while paused, death handling starts one second after the menu
                // closes.
                Invoke("AfterDeath", 1f);
            }
        }
        else if (activeMenu == null || activeMenu == BlankMenu)
        {
            ShowDialogExitGame();
        }
        else
        {
            // Other menus return to MainMenu with the immediate transition, because dontSlide
            // defaults to false.
            SetActiveMenu(MainMenu);
        }
    }


    /// <summary>
    /// This overload leaves talkNpc as the previous call set it, and AddTalkDialog still uses
    /// talkNpc when the talk ends.
    /// </summary>
    public void ShowTalk(int id, Action endAction)
    {
        EndTalkAction = endAction;
        talkId = id;
        nowTalk = 0;
        // An empty talk array throws on the first-line access below. This overload always uses the
        // full array length, even for id 0.
        talkArry = AppManager.Instance.StorageManager.GetTalkText(id);
        talkLen = talkArry.Length;
        // Each line is shown with its NpcId minus one together with its text.
        TalkMenu.ShowTalk(talkArry[0].NpcId - 1, talkArry[0].Text);
        UIPlaying.Instance.HideInit();
    }

    /// <summary>
    /// Stores the NPC for AddTalkDialog, which uses it when the talk ends to send it off or return
    /// it.
    /// </summary>
    public void ShowTalk(int id, Action endAction, GameObject npc)
    {
        talkNpc = npc;
        EndTalkAction = endAction;
        talkId = id;
        nowTalk = 0;
        talkArry = AppManager.Instance.StorageManager.GetTalkText(id);
        // Talk 0 stops two entries early. For example, five entries give a talkLen of 3, so
        // entries 3 and 4 are never shown.
        if (id == 0)
        {
            talkLen = talkArry.Length - 2;
        }
        else
        {
            talkLen = talkArry.Length;
        }
        TalkMenu.ShowTalk(talkArry[0].NpcId - 1, talkArry[0].Text);
        UIPlaying.Instance.HideInit();
    }

    public void AddTalkDialog()
    {
        nowTalk = nowTalk + 1;
        if (nowTalk == talkLen)
        {
            // After talk 0 outside the tutorial, the NPC is ordered to walk to a fixed point and
            // the first tutorial hand is shown. In this case the NPC is not returned to Mission.
            if (talkId == 0 && !AppManager.Instance.StoreManager.gameData.IsTutorial)
            {
                AgentActionGoTo goToAction = AgentActionFactory.Create(AgentActionFactory.E_Type.Goto) as AgentActionGoTo;
                goToAction.Motion = E_MotionType.Walk;
                goToAction.FinalPosition = new Vector3(-33f, 1.8f, 17f);
                talkNpc.GetComponent<AgentHuman>().BlackBoard.ActionAdd(goToAction);
                TutorialMenu.hand[0].SetActiveRecursively(true);
            }
            else
            {
                // Talk 23 keeps its NPC until the kiss sequence finishes. Other talks hand the NPC
                // back to Mission right away.
                if (talkId != 23)
                {
                    Mission.Instance.ReturnAgent(talkNpc);
                }
            }

            // Talk 23 ends through the kiss sequence, with a delay. All other talks run EndTalk at
            // once. The talk box hides in both cases.
            if (talkId == 23)
            {
                KissTalk();
            }
            else
            {
                EndTalk();
            }
            TalkMenu.HideTalk();
            return;
        }
        TalkMenu.ShowTalk(talkArry[nowTalk].NpcId - 1, talkArry[nowTalk].Text);
    }

    /// <summary>
    /// Targets the talking NPC and queues a kiss action on the player. EndKissTalk is called by
    /// name three seconds later and finishes the talk.
    /// </summary>
    private void KissTalk()
    {
        Player.Instance.Owner.BlackBoard.Desires.MeleeTarget = talkNpc.GetComponent<AgentHuman>();
        Player.Instance.Owner.BlackBoard.ActionAdd(AgentActionFactory.Create(AgentActionFactory.E_Type.Kiss));
        Invoke("EndKissTalk", 3f);
    }

    /// <summary>
    /// Clears the melee target set by KissTalk, returns the NPC, then runs the normal talk ending.
    /// </summary>
    private void EndKissTalk()
    {
        Player.Instance.Owner.BlackBoard.Desires.MeleeTarget = null;
        Mission.Instance.ReturnAgent(talkNpc);
        EndTalk();
        Player.Instance.SetActive();
    }

    /// <summary>
    /// The end action is cleared after it runs, so a second EndTalk only reactivates the player.
    /// </summary>
    private void EndTalk()
    {
        if (EndTalkAction != null)
        {
            EndTalkAction();
            EndTalkAction = null;
        }
        Player.Instance.SetActive();
    }

    public void SkipTalk()
    {
    }

    /// <summary>
    /// Task numbers below 20 update the mission list and the rest update the side list. This is the
    /// same split at 20 that ShowMainMenu uses for level labels.
    /// </summary>
    public void UpdateTask(int num)
    {
        if (num < 20)
        {
            (TaskMissionMenu as TaskMainMenu).UpdateTask(num);
        }
        else
        {
            (TaskSideMenu as TaskMainMenu).UpdateTask(num);
        }
    }
}
