/*
 * Fills one mission row: its number, its name and a single medal chosen from the completion count,
 * with a selection highlight that SelectAction turns on.
 */
using UnityEngine;

public class MissionItem : UIVTableItem {
	
	public GameObject selectObj;
	
	public UILabel labelName;
	
	public GameObject[] Medals;
	
	private int missionNum;

	public void Set(int missionNum) {
		this.missionNum = missionNum;
		selectObj.SetActiveRecursively(false);
	
		// Missions from 20 up are numbered from 1 again: mission 20 shows "1." and mission 25
		// shows "6.".
		if (missionNum >= 20) {
			labelName.text = ((missionNum - 20) + 1) + ". " + AppManager.Instance.StorageManager.GetMissionName(missionNum); 
		} else {
			labelName.text = (missionNum + 1) + ". " + AppManager.Instance.StorageManager.GetMissionName(missionNum);
		}
		
		for (int i = 0; i < 3; ++i) {
			// Only the medal at completeNum - 1 is shown: a count of 2 shows Medals[1], and a
			// count of 0 shows none.
			if (i == AppManager.Instance.StoreManager.gameData.MissionData[missionNum].completeNum - 1) {
				Medals[i].SetActiveRecursively(true);
			} else {
				Medals[i].SetActiveRecursively(false);
			}
		}
		
		selectObj.SetActiveRecursively(false);
	}
	
	public void SelectAction() {
		AudioManager.Instance.PlaySound(SoundIds.Button_click);
		ShellManager.Instance.UpdateTask(missionNum);
		selectObj.SetActiveRecursively(true);
	}
}
