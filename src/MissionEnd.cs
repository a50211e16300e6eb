/*
 * Lays out the mission-end dialog for a finished mission. Set maps the level to a mission index
 * and shows the earned medal. It fills up to two goal rows, ticked from the mode's goal flags,
 * then moves the info, reward and tap rows and resizes both backgrounds to fit what is shown. Last
 * it fills in the name and the first-time or repeat rewards. Awake must run first, because every
 * offset is measured from the positions it records.
 */
using UnityEngine;

public class MissionEnd : MonoBehaviour {

	// Use this for initialization 
	public UILabel labelName;
	public UILabel labelType;
	public GameObject[] medal;
	public GameObject[] challenge;
	public UILabel[] labelCha;
	public UILabel[] labelReward;
	public GameObject[] Check;
	public GameObject ChaObj;
	public GameObject InfoObj;
	public GameObject rewardObj;
	public UISprite[] bg;
	public GameObject labelTap;
	public GameObject[] rewardImg;
	/// <summary>
	/// Start heights of the goal row and tap label, read once in Awake. Set places rows relative to
	/// these rather than to their current positions, so repeated calls don't drift.
	/// </summary>
	private float chaY;
	private float tapY;
	/// <summary>
	/// Full heights of the two backgrounds; Set subtracts shrink from them.
	/// </summary>
	private int bg0Y = 385;
	private int bg1Y = 390;
	private int goalNum;
	
	private Vector3 pos;
	
	DialogMissionEnd dialog;
	
	/// <summary>
	/// Set from the mapped index when AppManager.LockGift is on. Since indices 0, 2 and 5 are
	/// distinct, at most one flag is true, and giftNum takes the matching start count.
	/// </summary>
	public bool giftLevel0;
	public bool giftLevel2;
	public bool giftLevel5;
	public int giftNum;

	void Awake () {
		chaY = ChaObj.transform.localPosition.y;
		tapY = labelTap.transform.localPosition.y;
		dialog = this.gameObject.GetFirstComponentUpward<DialogMissionEnd>();
	}
	
	public void Set(int level, E_TaskType type)
	{	
		this.gameObject.SetActiveRecursively(true);
		// Level 0 returns right after activation, leaving labels and layout as an earlier call set
		// them.
		if (level == 0)
			return;
		if (type == E_TaskType.Main)
		{
			// Main levels map to level - 3, clamped at 0, so any main level up to 3 uses index 0
			// and level 4 uses index 1.
			level -= 3;
			if (level < 0)
				level = 0;
			labelType.text = "[3EF6F6]MAIN MISSION[-]";
			
			for (int i = 0; i < 3; i++)
			{
				medal[i].SetActiveRecursively(false);
			}
			// completeNum 1 to 3 shows medal 0 to 2; a value of 0 leaves all three medals hidden.
			if (AppManager.Instance.StoreManager.gameData.MissionData[level].completeNum != 0)
			{
				
				medal[AppManager.Instance.StoreManager.gameData.MissionData[level].completeNum - 1].SetActiveRecursively(true);
			}
			
			
		}
		else
		{
			// Side levels map to level + 19, so side level 1 uses index 20.
			level += 19;
			labelType.text = "[26FF40]SIDE MISSION[-]";
			
			for (int i = 0; i < 3; i++)
			{
				medal[i].SetActiveRecursively(false);
			}
			if (AppManager.Instance.StoreManager.gameData.MissionData[level].completeNum != 0)
			{
				medal[AppManager.Instance.StoreManager.gameData.MissionData[level].completeNum - 1].SetActiveRecursively(true);
			}
		}
		
		
		// goalNum counts the goal strings: 0 if the first is empty, 1 if only the second is empty,
		// otherwise 2.
		if (GlobeData.TaskFirstGoal[level] == string.Empty)
		{
			goalNum = 0;
		}
		else 
		{
			if (GlobeData.TaskSecondGoal[level] == string.Empty)
			{
				goalNum = 1;
				challenge[1].SetActiveRecursively(false);
				labelCha[0].text = GlobeData.TaskFirstGoal[level];
				// A null GoalFlag leaves every tick shown; a false flag hides its tick.
				if (AppManager.Instance.ModeManager.GoalFlag != null && !AppManager.Instance.ModeManager.GoalFlag[0])
				{
					Check[0].SetActiveRecursively(false);
				}
			}
			else
			{
				goalNum = 2;
				labelCha[0].text = GlobeData.TaskFirstGoal[level];
				labelCha[1].text = GlobeData.TaskSecondGoal[level];
				if (AppManager.Instance.ModeManager.GoalFlag != null)
				{
					if (!AppManager.Instance.ModeManager.GoalFlag[0])
					{
						Check[0].SetActiveRecursively(false);
					}
					if (!AppManager.Instance.ModeManager.GoalFlag[1])
					{
						Check[1].SetActiveRecursively(false);
					}
				}
			}
		}
		
		if (level < 0)
		{
			level = 0;
		}
		pos.x = InfoObj.transform.localPosition.x;
		int shrink ;
		// shrink shifts the backgrounds and tap label to fit the rows shown. Goals 0, 1 and 2 give
		// 100, 50 and 0, and put the info row at chaY, chaY - 60 and chaY - 100.
		if (goalNum == 0)
		{
			ChaObj.SetActiveRecursively(false);
			pos.y = chaY;
			shrink = 100;
		}
		else if (goalNum == 1)
		{
			shrink = 50;
			pos.y = chaY - 60;
		}
		else 
		{
			shrink = 0;
			pos.y = chaY - 100;	
		}
		
		InfoObj.transform.localPosition = pos;
		
		// The gift checks use the mapped index. With LockGift set, index 0, 2 or 5 selects gloves,
		// bat or branches and their start counts.
		if ( level == 0 && AppManager.Instance.LockGift)
		{
			giftNum = GlobeData.GlovesStartNum;
			giftLevel0 = true;
		}
		else
		{
			giftLevel0 = false;
		}
		if ( level == 2 && AppManager.Instance.LockGift)
		{
			giftNum = GlobeData.BatStartNum;
			giftLevel2 = true;
		}
		else
		{
			giftLevel2 = false;
		}
		if ( level == 5 && AppManager.Instance.LockGift)
		{
			giftNum = GlobeData.SlingStartNum;
			giftLevel5 = true;
		}
		else
		{
			giftLevel5 = false;
		}
		
		// A gift row takes 5 more height and sits 105 below the info row; without it shrink grows
		// by 60. No goals and no gift give shrink 160 and backgrounds 225 and 230 high.
		if (giftLevel0 || giftLevel2 || giftLevel5)
		{
			shrink -= 5;
			pos.x = rewardObj.transform.localPosition.x;
			// This reads InfoObj after it was moved above, so the reward row follows the goal
			// count.
			pos.y = InfoObj.transform.localPosition.y - 105;
			rewardObj.transform.localPosition = pos;
		}
		else
		{
			shrink += 60;
			rewardObj.SetActiveRecursively(false);
		}

		// Example: two goals plus a gift give shrink -5, so the backgrounds become 390 and 395
		// high and the tap label moves 5 down.
		bg[0].SetDimensions(320,bg0Y - shrink);
		bg[1].SetDimensions(320,bg1Y - shrink);
		
		pos.x = labelTap.transform.localPosition.x;
		pos.y = tapY + shrink;
		labelTap.transform.localPosition = pos;
		
		labelName.text = AppManager.Instance.StorageManager.GetMissionName(level);
		
		int amount = 0;
		
		// Only the matching reward image is kept; each branch hides the other two.
		if (giftLevel0)
		{
			labelReward[3].text = "Gloves";
			rewardObj.SetActiveRecursively(true);
			rewardImg[1].SetActiveRecursively(false);
			rewardImg[2].SetActiveRecursively(false);
		}
		else if (giftLevel2)
		{
			labelReward[3].text = "Bat";
			rewardObj.SetActiveRecursively(true);
			rewardImg[0].SetActiveRecursively(false);
			rewardImg[2].SetActiveRecursively(false);
		}
		else if (giftLevel5)
		{
			labelReward[3].text = "Branches";
			rewardObj.SetActiveRecursively(true);
			rewardImg[0].SetActiveRecursively(false);
			rewardImg[1].SetActiveRecursively(false);
		}
		else
		{
			rewardObj.SetActiveRecursively(false);
		}
		
		// First-time rewards show when the mode's compeleteNum is 0, and repeat rewards otherwise.
		// A reputation type of -1 hides that reward label.
		if (AppManager.Instance.ModeManager.compeleteNum == 0)
		{
			amount = AppManager.Instance.StorageManager.GetMissionFirstCoin(level);
			labelReward[0].text = "[27FF06]" + amount + "[-]";
			
			amount = AppManager.Instance.StorageManager.GetMissionFirstExp(level);
			labelReward[1].text = "[27FF06]" + amount + "[-]";
			
			repuType = AppManager.Instance.StorageManager.GetMissionRepuType0(level);
			repuNum = AppManager.Instance.StorageManager.GetMissionFirstRepu0(level);
			if (repuType == -1)
			{
				labelReward[2].gameObject.SetActiveRecursively(false);
			}
			else
			{
				// Joins the group name with a signed amount, such as +5 or -3.
				labelReward[2].text = GlobeData.GroupName[repuType] + " [27FF06]" +GetRewardString(repuNum) + "[-]";
			}
			
			repuType = AppManager.Instance.StorageManager.GetMissionRepuType1(level);
			repuNum = AppManager.Instance.StorageManager.GetMissionFirstRepu1(level);
			if (repuType == -1)
			{
				labelReward[4].gameObject.SetActiveRecursively(false);
			}
			else
			{
				labelReward[4].text =  GlobeData.GroupName[repuType] + " [27FF06]" + GetRewardString(repuNum) + "[-]";
			}
		}
		else
		{
			amount = AppManager.Instance.StorageManager.GetMissionRepeatCoin(level);
			labelReward[0].text = "[27FF06]" + amount + "[-]";
			
			amount = AppManager.Instance.StorageManager.GetMissionRepeatExp(level);
			labelReward[1].text = "[27FF06]" + amount + "[-]";
			
			repuType = AppManager.Instance.StorageManager.GetMissionRepuType0(level);
			repuNum = AppManager.Instance.StorageManager.GetMissionRepeatRepu0(level);
			if (repuType == -1)
			{
				labelReward[2].gameObject.SetActiveRecursively(false);
			}
			else
			{
				labelReward[2].text = GlobeData.GroupName[repuType] + " [27FF06]" + GetRewardString(repuNum) + "[-]";
			}
			
			repuType = AppManager.Instance.StorageManager.GetMissionRepuType1(level);
			repuNum = AppManager.Instance.StorageManager.GetMissionRepeatRepu1(level);
			if (repuType == -1)
			{
				labelReward[4].gameObject.SetActiveRecursively(false);
			}
			else
			{
				labelReward[4].text = GlobeData.GroupName[repuType] + " [27FF06]" + GetRewardString(repuNum) + "[-]";
			}
		}
	}
	
	public void CloseAction()
	{
	}
	
	/// <summary>
	/// Scratch values reused for both reputation rewards in Set; each pair is written just before
	/// its label.
	/// </summary>
	private int repuType;
	private int repuNum;
	/// <summary>
	/// Reads the repuNum field, which callers set just before, and adds a plus to positive values:
	/// 5 gives +5, 0 gives 0, and -3 gives -3.
	/// </summary>
	private string GetRewardString(int num)
	{
		if (repuNum > 0)
		{
			return "+" + repuNum;
		}
		else
		{
			return repuNum.ToString();
		}
	}
}
