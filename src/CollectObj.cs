using UnityEngine;

public class CollectObj : MonoBehaviour {
	void OnTriggerEnter(Collider other)
	{
		// The item is named after its slot; its flag keeps it from coming back after a reload.
		if(other == Player.Instance.Owner.CharacterController)
		{
			AppManager.Instance.ModeManager.CollectFlag[int.Parse(this.name)] = true;
			AppManager.Instance.ModeManager.CollectNum++;
			
			GameObject.Destroy(this.gameObject);
		}
	}
}
