/*
 * Holds a row id and passes it to the callback supplied to Set when SelectAction is invoked.
 */
using UnityEngine;

public class VMObjItem : MonoBehaviour {
	
	public int id;
	
	private System.Action<int> _Action;

	public void Set(int id, System.Action<int> action) {
		this.id = id;
		this._Action = action;
	}
	
	public void SelectAction() {
		if (_Action != null) {
			_Action(id);
		}
	}
}
