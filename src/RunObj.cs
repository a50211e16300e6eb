using UnityEngine;

public class RunObj : MonoBehaviour {
	void OnTriggerEnter(Collider other)
	{
		// Only the current bar counts, so the bars are passed in order.
		if(other == Player.Instance.Owner.CharacterController &&
		   GameManager.Instance.GameComponentCreateObj.Objs[AppManager.Instance.ModeManager.RunNum] == this.gameObject)
		{
			AppManager.Instance.ModeManager.RunNum++;
			
			GameObject.Destroy(this.gameObject);
		}
	}
}
