using UnityEngine;

public class ClassroomPoint : MonoBehaviour {
	void OnTriggerEnter(Collider other)
	{
		// The first-run tutorial's classroom mark point: the player reaching it moves the tutorial on
		// to the view step; the point is destroyed so this happens once.
		if(other == Player.Instance.Owner.CharacterController)
		{
			((TutorialManager)FindObjectOfType(typeof(TutorialManager))).ShowClassroom();
			
			GameObject.Destroy(this.gameObject);
		}
	}
}
