using UnityEngine;

[ExecuteInEditMode]
public class LevelData : MonoBehaviour {
	public Vector3[] levelPos;
	public E_SceneType[] levelScene;
	public E_GameMode[] levelGameMode;
	public int[] levelNum;
	public bool flag;
	/// <summary>
	/// Ticking flag in the inspector rebuilds the arrays once, also outside play mode.
	/// </summary>
	void Update() {
		if(flag) {
			flag = false;	
			Run();
		}
	}
	
	void Run() {
		for(int i=0;i<transform.childCount;i++) {
			for(int j=0;j<transform.GetChild(i).childCount;j++) {
				int count = 0;
				if(transform.GetChild(i).name.StartsWith("Main")) {
					int num = Utils.GetStrNum(transform.GetChild(i).GetChild(j).name);
					// Main children map to num - 3; other groups start at 19, groups 1-2 holding
					// five each, later ones four from 10. Group 3, item 2: 2+0+10+19 = 31.
					count = num - 3;
				} else {
					int num = Utils.GetStrNum(transform.GetChild(i).name);
					int num2 = Utils.GetStrNum(transform.GetChild(i).GetChild(j).name);
					if(num <= 2) {
						count = num2 + (num -1)*5;
					} else {
						count = num2 + (num -3)*4 + 10;
					}
					count+=19;
				}
				// Negative indices are skipped; the arrays must already be long enough for the
				// rest.
				if(count<0) {
					continue;	
				}
				levelPos[count]		= transform.GetChild(i).GetChild(j).transform.position;
				if(name == "LevelData0") {
					levelScene[count] = E_SceneType.SCHOOL;
				} else if(name == "LevelData1") {
					levelScene[count] = E_SceneType.GROUND;
				} else {
					levelScene[count] = E_SceneType.CLASSROOM;
				}

				levelGameMode[count] = transform.GetChild(i).GetChild(j).GetComponent<InteractionMode>().Mode;
				levelNum[count] = transform.GetChild(i).GetChild(j).GetComponent<InteractionMode>().levelNum;
			}
		}	
	}
}
