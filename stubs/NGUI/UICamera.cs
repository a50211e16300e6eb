// Stands in for NGUI's UICamera: keeps the current touch and camera as state.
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
}
