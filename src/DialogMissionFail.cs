/*
 * Builds the mission-failed screen. Set turns the task level into a mission index, logs the
 * failure, updates the first-play bookkeeping in MissionData, and picks which of four buttons to
 * show and lays them out in a centred row. Each handler leaves the screen a different way: closing
 * back to play, jumping to a main-menu page, reviving through a query dialog, or skipping the
 * mission through one. The isDeath flag stored by Set decides whether closing and skipping also
 * restore the dead player.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class DialogMissionFail : UIDialog
{
    public GameObject[] Button;
    public UILabel labelName;
    public UILabel labelType;
    private Action _Action;
    private List<int> shownButtons;
    private bool isDeath;

    public void Set(int level,E_TaskType type, bool isDeath, bool isGame, Action action)
    {
        Debug.Log("Missionfailed---");
        Platform.ShowMoreGames();
        AudioManager.Instance.PlaySound(SoundIds.Mission_failed);
        ShellManager.Instance.TutorialMenu.Hide();
        Platform.ShowFullScreenSmall();
        this._Action = action;
        this.isDeath = isDeath;
        // Maps the task level onto one mission index: main levels shift down by 3 and side levels
        // up by 19, so side level 1 becomes index 20.
        if (type == E_TaskType.Main)
        {
            level-=3;
            labelType.text = "[3EF6F6]MAIN MISSION[-]";
           
        }
        else
        {
            level+=19;
            labelType.text = "[26FF40]SIDE MISSION[-]";

        }
        // Main levels below 3 would go negative, so they clamp to mission 0.
        if (level < 0)
        {
            level = 0;
        }
        // Analytics names a mission by chapter and number, so index 2 gives 0-3 and index 20 gives
        // 1-1.
        if (level < 20)
        {
            Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelFail, "0-" + (level + 1));
        }
        else
        {
            Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelFail, "1-" + (level-19));
        }
        this.labelName.text = AppManager.Instance.StorageManager.GetMissionName(level);
        shownButtons = new List<int>();
        // Buttons 0 and 1 appear only outside a running game, 2 only after a death outside the
        // tutorial, and 3 only for a mission marked as played but with no completions.
        if (!isGame)
        {
            shownButtons.Add(0);
            shownButtons.Add(1);
        }
        if (isDeath && AppManager.Instance.ModeManager.ModeType!=E_GameMode.Tutorial)
        {
            shownButtons.Add(2);
        }
        if (AppManager.Instance.StoreManager.gameData.MissionData[level].NotFirst && AppManager.Instance.StoreManager.gameData.MissionData[level].completeNum == 0)
        {
            shownButtons.Add(3);
        }
        else
        {
            // Otherwise the mission is marked as played and saved, and the first-play event is
            // logged only when that flag was not yet set.
            if (!AppManager.Instance.StoreManager.gameData.MissionData[level].NotFirst)
            {
                if (level < 20)
                {
                    Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelFirstPlay, "0-" + (level + 1));
                }
                else
                {
                    Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelFirstPlay, "1-" + (level - 19));
                }
            }
            AppManager.Instance.StoreManager.gameData.MissionData[level].NotFirst = true;
            AppManager.Instance.StoreManager.Save();
        }
        // All four buttons start hidden so that only the chosen ones are shown below.
        for (int i = 0; i < 4; i++)
        {
            Button[i].SetActiveRecursively(false);
        }
        int buttonCount = shownButtons.Count;
        Vector3 position = Button[0].transform.localPosition;
        // The start offset is -50 for each extra button, so buttons spaced 100 apart centre on x =
        // 0; three buttons sit at -100, 0 and 100. The y and z values come from Button[0].
        int start = 0;
        if (buttonCount == 1)
        {
            start = 0;
        }
        else if (buttonCount == 2)
        {
            start = -50;
        }
        else if (buttonCount == 3)
        {
            start = -100;
        }
        else if (buttonCount == 4)
        {
            start = -150;
        }
         
        for (int i = 0; i < buttonCount; i++)
        {
            
            position.x = i * 100 + start;
            Button[shownButtons[i]].transform.localPosition = position;
            Button[shownButtons[i]].SetActiveRecursively(true);
        }
        this.controller.OnBringInComplete += UpdateButton;
    }

    /// <summary>
    /// After a death, this restores the mode, the time scale and the player's death state and skips
    /// the caller's action. Otherwise only the action runs. The crime manager is reset in both
    /// cases.
    /// </summary>
    public void CloseAction()
    {
        if (isDeath)
        {
            AppManager.Instance.ModeManager.ModeType = E_GameMode.Normal;
            Time.timeScale = 1;
            Player.Instance.Owner.DelayPlayerDeath(false);
        }
        else
        {
            if (_Action != null)
            {
                this._Action();
            }
        }
        AppManager.Instance.CrimeManager.Reset();
        this.Close();
    }

    /// <summary>
    /// Pushes AdsTime forward by GlobeData.adsTime before returning to the main menu on the
    /// inventory page.
    /// </summary>
    public void UpgradeAction()
    {
        
        AppManager.Instance.AdsTime = Time.timeSinceLevelLoad + GlobeData.adsTime;
        ShellManager.Instance.ShowMainMenuAfterFail();
        ShellManager.Instance.InventoryPressed();
        this.Close();
    }

    /// <summary>
    /// Works like UpgradeAction but opens the task-class page.
    /// </summary>
    public void ClassAction()
    {
        AppManager.Instance.AdsTime = Time.timeSinceLevelLoad + GlobeData.adsTime;
        ShellManager.Instance.ShowMainMenuAfterFail();
        ShellManager.Instance.TaskClassPressed();
        this.Close();
    }

    public void RevivalAction()
    {
        ShellManager.Instance.ShowDialogQuery(E_QuertyType.Revival, RevivalCallBack);
    }

    void RevivalCallBack()
    {
        Time.timeScale = 1;
        Player.Instance.Revival(false);
        this.Close();
    }

    public void PassAction()
    {
        ShellManager.Instance.ShowDialogQuery(E_QuertyType.PassMission, PassCallBack);
    }

    /// <summary>
    /// Closes first, then restores time and skips the mission. After a death it also runs the fail
    /// action, revives the player and returns all agents.
    /// </summary>
    public void PassCallBack()
    {
        Close();
        Time.timeScale = 1;
        AppManager.Instance.UpdateSkipMission();
        GameManager.Instance.InitTask();
        if (isDeath)
        {
            GameManager.Instance.GameComponentMode.FailAction();
            Player.Instance.Revival(true);
            Mission.Instance.ReturnAllAgent();
        }
    }

    /// <summary>
    /// Toggles all four colliders after bring-in, hidden buttons included.
    /// </summary>
    void UpdateButton(ControlStateController control)
    {
        for (int i = 0; i < 4; i++)
        {
            Button[i].GetComponent<BoxCollider>().enabled = false;
            Button[i].GetComponent<BoxCollider>().enabled = true;
        }
    }
}
