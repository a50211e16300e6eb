/*
 * An edit-time tool: ticking flag in the inspector runs Run once. Run walks two levels of children
 * and maps each grandchild to a slot from the numbers in its name and its group's name. For each
 * slot it records the position, a scene picked by this object's name, and the mode and level
 * number from the InteractionMode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LevelData : MonoBehaviour {
	public Vector3[] levelPos;
	public E_SceneType[] levelScene;
	public E_GameMode[] levelGameMode;
	public int[] levelNum;
	public bool flag;
	void Update() {
		if(flag) {
			flag = false;	
			Run();
		}
	}
	
	void Run() {
		for(int i=0;i<transform.childCount;i++) {
			for(int j=0;j<transform.GetChild(i).childCount;j++) {
				int slot = 0;
				if(transform.GetChild(i).name.StartsWith("Main")) {
					int itemNum = Utils.GetStrNum(transform.GetChild(i).GetChild(j).name);
					// Main children map to itemNum - 3; other groups start at 19, groups 1-2 holding
					// five each, later ones four from 10. Group 3, item 2: 2+0+10+19 = 31.
					slot = itemNum - 3;
				} else {
					int groupNum = Utils.GetStrNum(transform.GetChild(i).name);
					int itemNum = Utils.GetStrNum(transform.GetChild(i).GetChild(j).name);
					if(groupNum <= 2) {
						slot = itemNum + (groupNum -1)*5;
					} else {
						slot = itemNum + (groupNum -3)*4 + 10;
					}
					slot+=19;
				}
				// Slots below zero, from Main items numbered under 3, are dropped; a slot past the
				// arrays' length throws.
				if(slot<0) {
					continue;	
				}
				levelPos[slot]		= transform.GetChild(i).GetChild(j).transform.position;
				if(name == "LevelData0") {
					levelScene[slot] = E_SceneType.SCHOOL;
				} else if(name == "LevelData1") {
					levelScene[slot] = E_SceneType.GROUND;
				} else {
					levelScene[slot] = E_SceneType.CLASSROOM;
				}

				levelGameMode[slot] = transform.GetChild(i).GetChild(j).GetComponent<InteractionMode>().Mode;
				levelNum[slot] = transform.GetChild(i).GetChild(j).GetComponent<InteractionMode>().levelNum;
			}
		}	
	}
}
