/*
 * Activates the shop info panel and its children, and replays its tween from the start, whenever
 * Set is called.
 */
using UnityEngine;

public class ShopInfo : MonoBehaviour {

	// Use this for initialization 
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
		
	}
}
