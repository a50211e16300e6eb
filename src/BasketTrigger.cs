/*
 * Reports any collider that enters this trigger to the BasketBallManager from
 * GetFirstComponentUpward, passing this trigger's id.
 */
using UnityEngine;

public class BasketTrigger : MonoBehaviour {

	BasketBallManager Manager;
	public int id;

	void Start () {

		Manager = gameObject.GetFirstComponentUpward<BasketBallManager>();
	
	}

	

	void OnTriggerEnter(Collider collider) {
			Manager.AddScore (id);
	}
}
