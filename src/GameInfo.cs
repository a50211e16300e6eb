/*
 * Shows the saved highest game score on a panel whose tween replays when Set is called. Update
 * compares the stored score with the cached one every frame and rewrites the label only when it
 * changes.
 */
using UnityEngine;

public class GameInfo : MonoBehaviour {

	// Use this for initialization 
	public UILabel labelScore;
	private int score;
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
		score = AppManager.Instance.StoreManager.gameData.GameHighestScore;
		labelScore.text = score.ToString();
	}
	
	// Update is called once per frame
	void Update () {
	 	if (AppManager.Instance.StoreManager.gameData.GameHighestScore != score)
		{
			score = AppManager.Instance.StoreManager.gameData.GameHighestScore;
		    labelScore.text = score.ToString();
		}
	}
}
