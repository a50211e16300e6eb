using UnityEngine;

public class TutorialPoint : MonoBehaviour {
	void OnTriggerEnter(Collider other)
	{
		// A first-run tutorial mark point (the classroom's, then the dorm's): the player reaching it
		// moves the tutorial on to that mark's view step; the point is destroyed so this happens once.
		if(other == Player.Instance.Owner.CharacterController)
		{
			TutorialManager tutorial = (TutorialManager)FindObjectOfType(typeof(TutorialManager));
			if(tutorial.Step == E_TutorialStep.ShowDormPoint)
				tutorial.ShowDorm();
			else
				tutorial.ShowClassroom();
			
			GameObject.Destroy(this.gameObject);
		}
	}
}
