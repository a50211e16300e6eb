/*
 * Forwards drag and press events on this object to MiniMapManager's main-camera handlers. It also
 * turns its box collider off and on again every frame.
 */
using UnityEngine;

public class MapDrag : MonoBehaviour {

	private BoxCollider box;
	private RaycastHit hitInfo;

	// Use this for initialization
	void Start () {
		box = this.GetComponent<BoxCollider>();
	}
	void OnDrag (Vector2 delta) {
		MiniMapManager.Instance.OnDragMainCamera(delta);
	}
	
	void OnPress(bool isPress)
	{
		MiniMapManager.Instance.OnPressMainCamera(isPress);
	}
	void Update()
	{
		box.enabled = false;
		box.enabled = true;
	}
	
	void OnClick()
	{
	}
}
