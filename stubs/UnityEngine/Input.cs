// Stand-in for the Unity engine's Input: keys, mouse buttons, touches and axes are state that the start or a
// test sets; the "Down" and "Up" states last until Engine.Frame has run once.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, Escape = 27, Space = 32, A = 97, B = 98, C = 99, D = 100, E = 101, Q = 113, R = 114, Menu = 319 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; set; }
		public static List<Touch> Touches { get; } = new List<Touch>();
		public static int touchCount { get { return Touches.Count; } }
		public static Touch GetTouch(int index) { return Touches[index]; }
		public static bool multiTouchEnabled { get; set; } = true;

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return mouseHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

		// The start's and the tests' side: presses and releases take effect for the next frame.
		public static void PressKey(KeyCode key) { held.Add(key); down.Add(key); }
		public static void ReleaseKey(KeyCode key) { held.Remove(key); up.Add(key); }
		public static void PressMouse(int button, Vector3 position) { mousePosition = position; mouseHeld[button] = mouseDown[button] = true; }
		public static void ReleaseMouse(int button) { mouseHeld[button] = false; mouseUp[button] = true; }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		// Called after each frame: a press or release is seen by one frame only.
		internal static void EndFrame()
		{
			down.Clear(); up.Clear();
			for (int i = 0; i < 3; i++) mouseDown[i] = mouseUp[i] = false;
		}

		internal static void Reset()
		{
			EndFrame(); held.Clear(); axes.Clear(); Touches.Clear();
			for (int i = 0; i < 3; i++) mouseHeld[i] = false;
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static float dpi { get; set; } = 160f;
		public static bool fullScreen { get; set; }
		public static int sleepTimeout { get; set; }
	}
}
