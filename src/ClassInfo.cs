/*
 * Shows a class's info panel. Set replays the tween, writes the subject name and description for
 * class ids 0 to 3, and colours five progress sprites from the saved class counts. Sprites below
 * the current count turn green. The one at the count turns red if it equals the last count, or
 * yellow otherwise. Any sprites after it are hidden.
 */
using UnityEngine;

public class ClassInfo : MonoBehaviour {

	// Use this for initialization 
	public UISprite[] progress;
	public UILabel labelName;
	public UILabel labelDes;
	public UITweener tween;

	void Start () {
		tween = this.gameObject.GetComponent<UITweener>();
	}
	
	public void Set(int id)
	{
		// Recursive activation also re-shows progress sprites that an earlier call hid, before the
		// loop hides them again as needed.
		this.gameObject.SetActiveRecursively(true);
		if (tween != null)
		{
			tween.ResetToBeginning();
			tween.PlayForward(); 
		}
		int classNum = AppManager.Instance.StoreManager.gameData.ClassNum[id];
		int lastClassNum = AppManager.Instance.StoreManager.gameData.LastClassNum[id];
		switch (id)
		{
		case 0:
			labelName.text = "CHEMISTRY";
			labelDes.text = "Complete the compound on the right by putting the simple substance on the left via different container before class ends.";
			break;
		case 1:
			labelName.text = "BIOLOGY";
			labelDes.text = " Eliminate all the squares before class ends.";
			break;
		case 2:
			labelName.text = "ENGLISH";
			labelDes.text = "Press the correct button as it passes through the box in the middle left of the screen.";
			break;
		case 3:
			labelName.text = "BASKETBALL";
			labelDes.text = "Shoot balls as many as possible before class ends.";
			break;
		}
		for (int i =0; i < 5; i++)
		{	
			// Example: classNum 2 and lastClassNum 1 give green, green and yellow, and hide
			// sprites 3 and 4.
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
