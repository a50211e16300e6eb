/*
 * Remembers a slot id and a callback, and passes that id to the callback when SelectAction fires.
 */
using UnityEngine;

public class InventoryItem : MonoBehaviour {
	
	private System.Action<int> _SelectAction;
	
	private int id;

	public void Set(int id, System.Action<int> action) {
		_SelectAction = action;
		this.id = id;
	}
	
	public void SelectAction() {
		if (_SelectAction != null) {
			_SelectAction(id);
			
		}
	}
	
}
