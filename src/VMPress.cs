/*
 * On release, tells the enclosing vending machine dialog to update its buttons, passing null.
 */
using UnityEngine;

public class VMPress : MonoBehaviour {

	DialogVendingMachine dialog;
	// Use this for initialization
	void Start () {
		dialog = gameObject.GetFirstComponentUpward<DialogVendingMachine>();
	}
	void OnPress(bool isPress)
	{
		if (!isPress)
			dialog.UpdateButton(null);
	}
	
}
