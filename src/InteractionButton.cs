/*
 * Forwards press and drag events on this button to the UIPlaying instance.
 */
using UnityEngine;

public  class InteractionButton : MonoBehaviour {

	void OnPress(bool isPress)
	{
		MonoInstance<UIPlaying>.Instance.InteractionPress(isPress);
	}
	
	void OnDrag(Vector2 delta)
	{
		MonoInstance<UIPlaying>.Instance.InteractionDrag(delta);
	}
}
