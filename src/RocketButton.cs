/*
 * An on-screen steering control for the rocket player. While held, it ramps the player's fx (LEFT
 * or RIGHT) or fy (any other type) by one unit per second, clamped to -1..1. Releasing it sets
 * that axis back to zero.
 */
using UnityEngine;

public class RocketButton : MonoBehaviour {
	
	RocketManager Manager;
	
	public E_RocketButtonType Type;
	
	private bool isPress;
	
	void Start () {
		Manager = gameObject.GetFirstComponentUpward<RocketManager>();
	}
	
	/// <summary>
	/// Releasing either LEFT or RIGHT zeroes fx, so letting go of one also cancels input the other
	/// had added.
	/// </summary>
	void OnPress(bool isPress)
	{
		this.isPress = isPress;
		
		if(isPress == false)
		{
			if(Type == E_RocketButtonType.LEFT)
				Manager.rocketPlayer.fx = 0;
			else if(Type == E_RocketButtonType.RIGHT)
				Manager.rocketPlayer.fx = 0;
			else
				Manager.rocketPlayer.fy = 0;
		}
	}
	
	void Update () {
		if(isPress)
		{
			if(Type == E_RocketButtonType.LEFT)
			{
				Manager.rocketPlayer.fx-=Time.deltaTime;
				Manager.rocketPlayer.fx = Mathf.Clamp(Manager.rocketPlayer.fx,-1,1);
			}
			else if(Type == E_RocketButtonType.RIGHT)
			{
				// Example: holding RIGHT from fx 0 gives 0.5 after half a second, and fx stays at
				// 1 after one second.
				Manager.rocketPlayer.fx+=Time.deltaTime;
				Manager.rocketPlayer.fx = Mathf.Clamp(Manager.rocketPlayer.fx,-1,1);
			}
			else
			{
				Manager.rocketPlayer.fy+=Time.deltaTime;
				Manager.rocketPlayer.fy = Mathf.Clamp(Manager.rocketPlayer.fy,-1,1);
			}
		}
	}
}
