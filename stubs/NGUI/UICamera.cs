// Stands in for NGUI's UICamera: keeps the current touch and camera as state, and Notify sends an
// event (OnClick, OnPress(bool), OnDrag(Vector2) ...) to the object hit the way NGUI does.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	public static Camera currentCamera;
	public static int currentTouchID = -1;
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static Vector2 lastTouchPosition = Vector2.zero;

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy)
		{
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		}
	}
}
