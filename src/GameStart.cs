/*
 * Activates the start panel, replays its tween from the beginning and writes the saved highest
 * game score into the label.
 */
using UnityEngine;

public class GameStart : MonoBehaviour {

	// Use this for initialization	
	public UILabel labelScore;
	public UITweener tween;

	void Start () {
		tween = this.gameObject.GetComponent<UITweener>();
	}
	
	public void Set()
	{
		this.gameObject.SetActiveRecursively(true);
		if (tween != null)
		{
			tween.ResetToBeginning();
			tween.PlayForward(); 
		}
		labelScore.text = AppManager.Instance.StoreManager.gameData.GameHighestScore.ToString();
	}
}
