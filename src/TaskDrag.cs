/*
 * On release, asks the nearest TaskMainMenu above this object to update its buttons.
 */
using UnityEngine;

public class TaskDrag : MonoBehaviour {

	private TaskMainMenu menu;
	// Use this for initialization
	void Start () {
		menu = this.gameObject.GetFirstComponentUpward<TaskMainMenu>();
	}
	void OnPress(bool isPress)
	{
		if (!isPress)
			menu.UpdateButton();
	}
}
