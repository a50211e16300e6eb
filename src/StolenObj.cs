using UnityEngine;

public class StolenObj : MonoBehaviour {
	void OnTriggerEnter(Collider other)
	{
		// Taken: the arrow turns to the way back.
		if(other == Player.Instance.Owner.CharacterController)
		{
			AppManager.Instance.ModeManager.StolenNum = 1;
			
			GameObject.Destroy(this.gameObject);
		}
	}
}
