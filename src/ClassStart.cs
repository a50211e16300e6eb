/*
 * Shows a class's start banner. Set replays the tween, titles the label with the subject and a
 * lesson number, and colours five progress sprites from the saved counts: green below the current
 * count, red or yellow at it, hidden after it.
 */
using UnityEngine;

public class ClassStart : MonoBehaviour {

	// Use this for initialization 
	public UISprite[] progress;
	public UILabel labelName;
	public UITweener tween;

	void Start () {
		tween = this.gameObject.GetComponent<UITweener>();
	}
	
	public void Set(int id)
	{
		this.gameObject.SetActiveRecursively(true);
		if (tween != null)
		{
			tween.ResetToBeginning();
			tween.PlayForward(); 
		}
		int classNum = AppManager.Instance.StoreManager.gameData.ClassNum[id];
		int lastClassNum = AppManager.Instance.StoreManager.gameData.LastClassNum[id];
		int titleIndex = 0;
		// The shown number is capped at 5. A count of 5 shows 5, not 6, while counts 0 to 4 show 1
		// to 5.
		if (classNum == 5)
		{
			titleIndex = 4;
		}
		else
		{
			titleIndex = classNum;
		}
		switch (id)
		{
		case 0:
			labelName.text = "CHEMISTRY "+(titleIndex + 1);
			break;
		case 1:
			labelName.text = "BIOLOGY "+(titleIndex + 1);
			break;
		case 2:
			labelName.text = "ENGLISH "+(titleIndex + 1);
			break;
		case 3:
			labelName.text = "BASKETBALL "+(titleIndex + 1);
			break;
		}
		for (int i =0; i < 5; i++)
		{	
			if (i > classNum)
			{
				progress[i].gameObject.SetActiveRecursively(false);
			}
			else if (i == classNum)
			{
				if (classNum == lastClassNum)
				{
					progress[i].color = Color.red;
				}
				else
				{
					progress[i].color = Color.yellow;
				}	
				
			}
			else
			{
				progress[i].color = Color.green;
			}
		}
			
		
	}
}
