/*
 * Stores a callback and runs it, if set, before closing the dialog.
 */
using UnityEngine;

public class DialogAds : UIDialog {
	System.Action _action;
	
	public void Set (System.Action action)
	{
		_action = action;
	}
	public void CloseAction()
	{
		if (_action != null)
		{
			_action();
		}
		Close();
	}
}
