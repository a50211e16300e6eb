/*
 * Lists missions in a scrolling table and shows the details of the selected one, with a retry
 * action that restarts it. Refresh rebuilds the list, either main missions up to the saved
 * progress or side missions with at least one completion, then triggers the first item's select
 * action, or hides the info panel when the list is empty. UpdateTask stores the level in
 * CurrentLevel, which RestartMissionAction maps onto mode manager numbers before either loading
 * through the loading scene or re-entering the game mode in the current scene.
 */
using System;
using UnityEngine;

public class TaskMainMenu : ShellMenu
{
	public GameObject bg;
	public UIVTable table;
	public E_TaskType Type;
	public GameObject itemPrefab;
	public UILabel labelType;
	public UILabel labelName;
	public GameObject[] medal;
	public GameObject[] challenge;
	public UILabel[] labelCha;
	public GameObject[] Check;
	public GameObject RetryButton;
	/// <summary>
	/// Parent of the medal objects, looked up in Refresh; UpdateTask and the empty-list branch
	/// toggle it, so Refresh must run before them.
	/// </summary>
	private GameObject Info;
	/// <summary>
	/// Mission index of the selection: below 20 a main mission, 20 and above a side mission; -1
	/// when the list is empty.
	/// </summary>
	private int CurrentLevel;

	private void AddTaskItem(int missionNum)
	{
		GameObject itemObj = UnityEngine.Object.Instantiate(this.itemPrefab);
		if (itemObj != null)
		{
			MissionItem missionItem = itemObj.GetComponent<MissionItem>();
			missionItem.Set(missionNum);
			this.table.AddItem(itemObj, null);
			ShellMenu.SetForwardEventsTarget(itemObj, this.table.gameObject);
		}
	}

	public override void Init()
	{
		base.Init();
	}

	public override void Refresh()
	{
		base.Refresh();
		this.Info = this.medal[0].transform.parent.gameObject;
		this.table.Clear();
		this.table.SetScrollY(0f);
		if (this.Type == E_TaskType.Main)
		{
			// With a saved MainNum of 5, items 0, 1 and 2 are listed; a MainNum of 2 or less lists
			// none.
			for (int i = 0; i < AppManager.Instance.StoreManager.gameData.MainNum - 2; i++)
			{
				this.AddTaskItem(i);
			}
		}
		else
		{
			// Side missions occupy MissionData 20 to 37 and are listed only once completed at
			// least once.
			for (int i = 0; i < 18; i++)
			{
				if (AppManager.Instance.StoreManager.gameData.MissionData[i + 20].completeNum > 0)
				{
					this.AddTaskItem(20 + i);
				}
			}
		}
		// An empty list hides the details panel and sets CurrentLevel to -1 instead of selecting.
		if (this.table.GetItemId(0) != null)
		{
			this.table.GetItemId(0).GetComponent<MissionItem>().SelectAction();
		}
		else
		{
			this.CurrentLevel = -1;
			this.Info.SetActiveRecursively(false);
		}
	}

	public override void OnEnter()
	{
		this.bg.SetActiveRecursively(true);
		base.OnEnter();
		this.Refresh();
		// Retry is hidden outside normal mode.
		if (AppManager.Instance.ModeManager.ModeType != E_GameMode.Normal)
		{
			this.RetryButton.SetActiveRecursively(false);
		}
	}

	private void UpdateButton(ControlStateController control)
	{
	}

	public override void OnExit()
	{
		base.OnExit();
		this.bg.SetActiveRecursively(false);
	}

	public void RestartMissionAction()
	{
		if (ShellManager.Instance.ProposeClick(null))
		{
			// Level 4 becomes MainNum 7 with no side number; level 20 becomes SideNum 1 with no
			// main number.
			AppManager.Instance.ModeManager.ClassNum = -1;
			if (this.CurrentLevel < 20)
			{
				AppManager.Instance.ModeManager.SideNum = -1;
				AppManager.Instance.ModeManager.MainNum = this.CurrentLevel + 3;
			}
			else
			{
				AppManager.Instance.ModeManager.SideNum = this.CurrentLevel - 19;
				AppManager.Instance.ModeManager.MainNum = -1;
			}
			if (AppManager.Instance.ModeManager.MainNum != -1)
			{
				// MainNum 7 is logged as 0-5, and SideNum 1 as 1-1.
				int mainIndex = AppManager.Instance.ModeManager.MainNum - 2;
				Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelStart, "0-" + mainIndex);
			}
			else if (AppManager.Instance.ModeManager.SideNum != -1)
			{
				int sideNum = AppManager.Instance.ModeManager.SideNum;
				Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelStart, "1-" + sideNum);
			}
			// If the level's scene differs from the loaded one, the mode is recorded and the
			// loading scene is loaded with a new PortalData of that scene type; otherwise the game
			// mode is re-entered in place.
			if (Application.loadedLevel != (int)ShellManager.Instance.LevelData.levelScene[this.CurrentLevel])
			{
				// Level 0 is replayed as the tutorial with MainNum 2, overriding the number set
				// above.
				if (this.CurrentLevel == 0)
				{
					AppManager.Instance.ModeManager.MainNum = 2;
					AppManager.Instance.ModeManager.ModeType = E_GameMode.Tutorial;
				}
				else
				{
					AppManager.Instance.ModeManager.ModeType = ShellManager.Instance.LevelData.levelGameMode[this.CurrentLevel];
					AppManager.Instance.ModeManager.LevelNum = ShellManager.Instance.LevelData.levelNum[this.CurrentLevel];
				}
				AppManager.Instance.ModeManager.Restart = true;
				AppManager.Instance.PortalData = new PortalData();
				AppManager.Instance.PortalData.type = ShellManager.Instance.LevelData.levelScene[this.CurrentLevel];
				AppManager.Instance.PortalData.id = 0;
				ShellManager.Instance.ShowLoading();
				// Time scale is set back to 1 so a slowed or stopped time scale is not carried
				// into the loading scene.
				Time.timeScale = 1f;
				Application.LoadLevel("loading");
			}
			else
			{
				// Same scene: the game mode object for the level is fetched and re-entered through
				// the blackboard before the shell restarts the mission.
				GameMode gameMode;
				if (this.CurrentLevel == 0)
				{
					AppManager.Instance.ModeManager.MainNum = 2;
					AppManager.Instance.ModeManager.ModeType = E_GameMode.Tutorial;
					gameMode = GameManager.Instance.GetGameMode(E_GameMode.Tutorial, 0);
				}
				else
				{
					gameMode = GameManager.Instance.GetGameMode(ShellManager.Instance.LevelData.levelGameMode[this.CurrentLevel], ShellManager.Instance.LevelData.levelNum[this.CurrentLevel]);
				}
				GameManager.Instance.BlackBoard.GameModeEnter(gameMode);
				ShellManager.Instance.RestartMission();
			}
		}
	}

	public void UpdateTask(int level)
	{
		// Shows the info panel that an empty Refresh hides.
		this.Info.SetActiveRecursively(true);
		this.CurrentLevel = level;
		if (this.Type == E_TaskType.Main)
		{
			this.labelType.text = "MAIN MISSION";
			for (int i = 0; i < 3; i++)
			{
				this.medal[i].SetActiveRecursively(false);
			}
		}
		else
		{
			this.labelType.text = "SIDE MISSION";
			// completeNum 1 to 3 picks the single medal shown, so 2 lights medal[1]; main missions
			// never show a medal.
			if (AppManager.Instance.StoreManager.gameData.MissionData[level].completeNum == 0)
			{
				for (int i = 0; i < 3; i++)
				{
					this.medal[i].SetActiveRecursively(false);
				}
			}
			else
			{
				for (int i = 0; i < 3; i++)
				{
					this.medal[i].SetActiveRecursively(false);
				}
				this.medal[AppManager.Instance.StoreManager.gameData.MissionData[level].completeNum - 1].SetActiveRecursively(true);
			}
		}
		// An empty first goal hides both challenges and an empty second goal hides only the
		// second; check marks are only ever hidden here, for goals not yet completed.
		if (GlobeData.TaskFirstGoal[level] == string.Empty)
		{
			this.challenge[0].SetActiveRecursively(false);
			this.challenge[1].SetActiveRecursively(false);
		}
		else if (GlobeData.TaskSecondGoal[level] == string.Empty)
		{
			this.challenge[1].SetActiveRecursively(false);
			this.labelCha[0].text = GlobeData.TaskFirstGoal[level];
			if (!AppManager.Instance.StoreManager.gameData.MissionData[level].completeFlag[0])
			{
				this.Check[0].SetActiveRecursively(false);
			}
		}
		else
		{
			this.labelCha[0].text = GlobeData.TaskFirstGoal[level];
			this.labelCha[1].text = GlobeData.TaskSecondGoal[level];
			if (!AppManager.Instance.StoreManager.gameData.MissionData[level].completeFlag[0])
			{
				this.Check[0].SetActiveRecursively(false);
			}
			if (!AppManager.Instance.StoreManager.gameData.MissionData[level].completeFlag[1])
			{
				this.Check[1].SetActiveRecursively(false);
			}
		}
		this.labelName.text = AppManager.Instance.StorageManager.GetMissionName(level);
		int itemsCount = this.table.GetItemsCount();
		// Every item's highlight is turned off here, including the selected item's.
		for (int i = 0; i < itemsCount; i++)
		{
			this.table.GetItemId(i).GetComponent<MissionItem>().selectObj.SetActiveRecursively(false);
		}
		if (AppManager.Instance.ModeManager.ModeType != E_GameMode.Normal)
		{
			this.RetryButton.SetActiveRecursively(false);
		}
	}

	public void UpdateButton()
	{
		int itemsCount = this.table.GetItemsCount();
		for (int i = 0; i < itemsCount; i++)
		{
			this.table.GetItemInstance(i).GetComponent<BoxCollider>().enabled = false;
			this.table.GetItemInstance(i).GetComponent<BoxCollider>().enabled = true;
		}
	}
}
