using UnityEngine;

public class DormPoint : MonoBehaviour {
	void OnTriggerEnter(Collider other)
	{
		// The first-run tutorial's dorm mark point: the player reaching it moves the tutorial on to
		// the dorm view step; the point is destroyed so this happens once.
		if(other == Player.Instance.Owner.CharacterController)
		{
			((TutorialManager)FindObjectOfType(typeof(TutorialManager))).ShowDorm();
			
			GameObject.Destroy(this.gameObject);
		}
	}
}
