/*
 * Fills the mission info panel from a level and task type. Set replays the tween, maps the level
 * to a mission index, and shows a side mission's earned medal; main missions hide all three. It
 * then picks the gift layout for indices 0, 2 and 5 and writes the first-time or repeat rewards,
 * the description and the name.
 */
using UnityEngine;

public class MissionInfo : MonoBehaviour {

	// Use this for initialization
	public UILabel labelType;
	public UILabel labelName;
	public UILabel labelInfo;
	public GameObject[] medal;
	public GameObject[] bg;
	public UILabel[] labelReward;
	public GameObject[] rewardImg;
	public GameObject rewardObj;
	public UITweener tween;

	void Start () {
		tween = this.gameObject.GetComponent<UITweener>();
	}
	
	public void Set(int level, E_TaskType type)
	{
		this.gameObject.SetActiveRecursively(true);
		if (tween != null)
		{
			tween.ResetToBeginning();
			tween.PlayForward(); 
		}
		if (type == E_TaskType.Main)
		{
			// Main levels map to level - 3, clamped at 0; side levels map to level + 19, so side
			// level 1 is index 20.
			level -= 3;
			if (level < 0)
				level = 0;
			labelType.text = "[3EF6F6]MAIN MISSION[-]";
			
			for (int i = 0; i < 3; i++)
			{
				medal[i].SetActiveRecursively(false);
			}
		}
		else
		{
			level += 19;
			labelType.text = "[26FF40]SIDE MISSION[-]";
			if (AppManager.Instance.StoreManager.gameData.MissionData[level].completeNum == 0)
			{
				for (int i = 0; i < 3; i++)
				{
					medal[i].SetActiveRecursively(false);
				}
				
			}
			else
			{
				for (int i = 0; i < 3; i++)
				{
					medal[i].SetActiveRecursively(false);
				}
				// completeNum 1 to 3 lights medal 0 to 2.
				medal[AppManager.Instance.StoreManager.gameData.MissionData[level].completeNum - 1].SetActiveRecursively(true);
			}
		}
		
		int amount = 0;
		
		// Indices 0, 2 and 5 show the reward row with gloves, bat or branches and hide bg[0]. Any
		// other index hides the reward row and bg[1]. No LockGift check is made here, unlike the
		// end dialog.
		if (level == 0)
		{
			labelReward[3].text = "Gloves";
			bg[0].SetActiveRecursively(false);
			rewardObj.SetActiveRecursively(true);
			rewardImg[1].SetActiveRecursively(false);
			rewardImg[2].SetActiveRecursively(false);
		}
		else if (level == 2)
		{
			labelReward[3].text = "Bat";
			bg[0].SetActiveRecursively(false);
			rewardObj.SetActiveRecursively(true);
			rewardImg[0].SetActiveRecursively(false);
			rewardImg[2].SetActiveRecursively(false);
		}
		else if (level == 5)
		{
			labelReward[3].text = "Branches";
			rewardObj.SetActiveRecursively(true);
			bg[0].SetActiveRecursively(false);
			rewardImg[0].SetActiveRecursively(false);
			rewardImg[1].SetActiveRecursively(false);
		}
		else
		{
			rewardObj.SetActiveRecursively(false);
			bg[1].SetActiveRecursively(false);
		}
		// First-time rewards show while the saved completeNum for this index is 0, and repeat
		// rewards after that. A reputation type of -1 hides that label.
		if (AppManager.Instance.StoreManager.gameData.MissionData[level].completeNum == 0)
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
		
		// The description comes from GlobeData.TaskDes and the name from storage, both indexed by
		// the mapped level.
		labelInfo.text = GlobeData.TaskDes[level];
		
		labelName.text = AppManager.Instance.StorageManager.GetMissionName(level);
	}
	
	/// <summary>
	/// Scratch values shared by both reputation rewards in Set.
	/// </summary>
	private int repuType;
	private int repuNum;
	/// <summary>
	/// Formats the repuNum field set just before the call: positive values get a leading plus,
	/// while zero and negatives print as they are.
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
