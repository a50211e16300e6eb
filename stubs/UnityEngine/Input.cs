// Stand-in for the Unity engine's Input: keys, mouse buttons and touches are state that the start or a
// test sets; the "Down" and "Up" states last until Engine.Frame has run once.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Ended, Canceled }

	public enum KeyCode { Escape = 27, Space = 32, A = 97, B = 98, C = 99, D = 100, E = 101, Q = 113, R = 114 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];

		public static Vector3 mousePosition { get; set; }
		public static List<Touch> Touches { get; } = new List<Touch>();
		public static int touchCount { get { return Touches.Count; } }
		public static Touch GetTouch(int index) { return Touches[index]; }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButton(int button) { return mouseHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }

		// The start's and the tests' side: presses and releases take effect for the next frame.
		public static void PressKey(KeyCode key) { down.Add(key); }
		public static void PressMouse(int button, Vector3 position) { mousePosition = position; mouseHeld[button] = mouseDown[button] = true; }
		public static void ReleaseMouse(int button) { mouseHeld[button] = false; mouseUp[button] = true; }

		// Called after each frame: a press or release is seen by one frame only.
		internal static void EndFrame()
		{
			down.Clear();
			for (int i = 0; i < 3; i++) mouseDown[i] = mouseUp[i] = false;
		}

		internal static void Reset()
		{
			EndFrame(); Touches.Clear();
			for (int i = 0; i < 3; i++) mouseHeld[i] = false;
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static float dpi { get; set; } = 160f;
	}
}
