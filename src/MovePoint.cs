/*
 * A trigger marker that ends the move mission when the player's character controller enters it,
 * then destroys itself so it fires only once.
 */
using UnityEngine;

public class MovePoint : MonoBehaviour {
	void OnTriggerEnter(Collider other)
	{
		if(other == Player.Instance.Owner.CharacterController)
		{
			GameManager.Instance.GameComponentMode.EndMoveMission();
			
			GameObject.Destroy(this.gameObject);
		}
	}
		
	
}
