/*
 * Shows the mission start banner. Set replays the tween, writes the main or side type label, shows
 * a side mission's earned medal, and writes the mission name.
 */
using UnityEngine;

public class MissionStart : MonoBehaviour {

	// Use this for initialization
	public UILabel labelType;
	public UILabel labelName;
	public GameObject[] medal;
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
			// Main levels map to level - 2 and side levels to level + 20. A negative result is
			// clamped to 0 only after the medal lookup, which runs for side missions alone.
			level -= 2;
			labelType.text = "[3EF6F6]MAIN MISSION[-]";
			
			for (int i = 0; i < 3; i++)
			{
				medal[i].SetActiveRecursively(false);
			}
		}
		else
		{
			level += 20;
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
				medal[AppManager.Instance.StoreManager.gameData.MissionData[level].completeNum - 1].SetActiveRecursively(true);
			}
		}
		if (level < 0)
		{
			level = 0;
		}
		
		labelName.text = AppManager.Instance.StorageManager.GetMissionName(level);
	}
}
