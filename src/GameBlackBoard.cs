/*
 * Holds the current game mode and passes mode changes on to subscribers through four
 * GameModeHandler delegates, plus an InitHandler for returning to normal play. GameModeScene and
 * GameModeEnter hide mission UI and record the mode before invoking their handlers. GameModeLeave
 * shows the portal again and reinitialises tasks, and GameModeStart only logs and forwards.
 * NoramlHandler resets the mode manager to Normal and clears the stored mode; when the player is
 * alive, it then reinitialises tasks and raises InitHandlerNomal.
 */
using System;
using UnityEngine;

public class GameBlackBoard
{
    /// <summary>
    /// Owning manager from the constructor, used for HideAllTask and InitTask; other manager calls
    /// go through GameManager.Instance.
    /// </summary>
    private GameManager Manager;      
    /// <summary>
    /// Backing field for CurrentGameMode. It is set on scene change and on enter, cleared to null
    /// in NoramlHandler, and left alone by leave and start.
    /// </summary>
    private GameMode m_GameMode;

    /// <summary>
    /// Multicast delegates. GameComponent adds to Scene in Awake and to the other three in Start,
    /// and each raise method invokes every attached handler in subscription order.
    /// </summary>
    public GameModeHandler ModeHandlerScene;
    public GameModeHandler ModeHandlerEnter;
    public GameModeHandler ModeHandlerLeave;
    public GameModeHandler ModeHandlerStart;
    /// <summary>
    /// Raised by NoramlHandler only when it is non-null and the player is alive.
    /// </summary>
    public InitHandler InitHandlerNomal;

    public GameBlackBoard(GameManager Manager)
    {
        this.Manager = Manager;
    }

    public GameMode CurrentGameMode { get { return m_GameMode; } }

    public delegate void GameModeHandler(GameMode g);
    public delegate void InitHandler();

    /// <summary>
    /// Hides the portal and the HP panel's main sprite hierarchy; both scene change and enter call
    /// it before storing the mode.
    /// </summary>
    private void MissionHide()
    {
        GameManager.Instance.HidePortal();
        MonoInstance<UIPlaying>.Instance.hpBlackBorad.MainSprite.SetActiveRecursively(false);
    }
    /// <summary>
    /// Records the mode without touching the mode manager or the player, unlike GameModeEnter, then
    /// notifies the scene handlers.
    /// </summary>
    public void GameModeScene(GameMode mode)
    {
        Debug.Log("enter:" + mode);
        MissionHide();
        m_GameMode = mode;
        ModeHandlerScene(mode);
    }

    /// <summary>
    /// Clears arrow, mission info, tasks and the start check, and disables player control. It
    /// stores the mode and copies its Type and LevelNum into the mode manager before enter handlers
    /// run, so they read the updated values.
    /// </summary>
    public void GameModeEnter(GameMode mode)
    {
        Debug.Log("enter:" + mode);
        MonoInstance<UIPlaying>.Instance.HideArrow();
        MonoInstance<UIPlaying>.Instance.HideMissionInfo();
        Manager.HideAllTask();
        MonoInstance<UIPlaying>.Instance.HideCheck(E_CheckType.Start);
        Player.Instance.SetUnActive();
        MissionHide();
        m_GameMode = mode;
        AppManager.Instance.ModeManager.ModeType = mode.Type;
        AppManager.Instance.ModeManager.LevelNum = mode.LevelNum;

        ModeHandlerEnter(mode);
    }

    /// <summary>
    /// Undoes part of the enter step: the portal is shown and tasks are reinitialised before leave
    /// handlers run. m_GameMode keeps the left mode.
    /// </summary>
    public void GameModeLeave(GameMode mode)
    {
        Debug.Log("leave:" + mode);
        
        GameManager.Instance.ShowPortal();

        GameManager.Instance.InitTask();
        MonoInstance<UIPlaying>.Instance.ModeLeave();

        ModeHandlerLeave(mode);
    }

    /// <summary>
    /// Only logs and forwards; ModeState.GameStart calls this after marking its mission started.
    /// </summary>
    public void GameModeStart(GameMode mode)
    {
        Debug.Log("start:" + mode);

        ModeHandlerStart(mode);
    }

    /// <summary>
    /// Tutorial with a living player, non-Worst quality and MainNum 2 raises the saved MainNum to
    /// at least 3 and saves (a stored 1 becomes 3, a stored 5 stays). Both the Tutorial and Game
    /// cases show the init UI, and every path ends with ModeType set to Normal and the stored mode
    /// cleared.
    /// </summary>
    public void NoramlHandler()
    {
        if (InitHandlerNomal != null)
        {
            if (AppManager.Instance.ModeManager.ModeType == E_GameMode.Tutorial &&
                Player.Instance.Owner.IsAlive == true &&
                QualityManager.CurrentQuality != Quality.Worst &&
                AppManager.Instance.ModeManager.MainNum == 2)
            {
                Debug.Log("GO TO Move First");
                if (AppManager.Instance.StoreManager.gameData.MainNum < 3)
                {
                    AppManager.Instance.StoreManager.gameData.MainNum = 3;
                    AppManager.Instance.StoreManager.Save();
                }
                AppManager.Instance.ModeManager.ModeType = E_GameMode.Normal;
                MonoInstance<UIPlaying>.Instance.ShowInit();
            }
            if (AppManager.Instance.ModeManager.ModeType == E_GameMode.Game)
            {
                AppManager.Instance.ModeManager.ModeType = E_GameMode.Normal;
                MonoInstance<UIPlaying>.Instance.ShowInit();
            }
            AppManager.Instance.ModeManager.ModeType = E_GameMode.Normal;
            Debug.Log("return  normal mode");
            m_GameMode = null;
            
            // Worst quality at MainNum 2 unlocks the three starting weapons, zeroes their counts,
            // sets the saved MainNum to 22 and saves. ModeType is not checked here.
            if (QualityManager.CurrentQuality == Quality.Worst && AppManager.Instance.ModeManager.MainNum == 2)
            {
                AppManager.Instance.StoreManager.gameData.WeaponFlag[GlobeData.GlovesStartNum] = true;
                AppManager.Instance.StoreManager.gameData.WeaponFlag[GlobeData.BatStartNum] = true;
                AppManager.Instance.StoreManager.gameData.WeaponFlag[GlobeData.SlingStartNum] = true;
                AppManager.Instance.StoreManager.gameData.GlovesNum = 0;
                AppManager.Instance.StoreManager.gameData.BatNum = 0;
                AppManager.Instance.StoreManager.gameData.SlingNum = 0;
                AppManager.Instance.StoreManager.gameData.LockBat = false;
                AppManager.Instance.StoreManager.gameData.LockGloves = false;
                AppManager.Instance.StoreManager.gameData.LockSling = false;
                AppManager.Instance.StoreManager.gameData.MainNum = 22;
                AppManager.Instance.StoreManager.Save();
                MonoInstance<UIPlaying>.Instance.ShowInit();
            }

            // A dead player still gets the mode reset above but no task init and no Nomal
            // handlers.
            if (Player.Instance.Owner.IsAlive)
            {
                Manager.InitTask();
                InitHandlerNomal();
            }
        }
    }

    public void Init()
    {
    }
}
