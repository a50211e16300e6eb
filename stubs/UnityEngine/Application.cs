// Stand-in for the Unity engine's Application: level loading by index or name, the platform and the save folder.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer = 13, Android = 11, IPhonePlayer = 8 }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }

		// Where PlayerPrefs keeps its file; the start and the tests may point it elsewhere.
		public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "PersistentData");

		public static bool isQuitting { get; private set; }

		// The level loads at the end of this frame.
		public static void LoadLevel(int index) { Engine.RequestLevel(index, Engine.LevelName(index)); }
		public static void LoadLevel(string name) { Engine.RequestLevel(Engine.LevelIndex(name), name); }
		public static AsyncOperation LoadLevelAsync(int index) { return Engine.RequestLevel(index, Engine.LevelName(index)); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLevel(Engine.LevelIndex(name), name); }

		public static void Quit()
		{
			PlayerPrefs.Save();
			isQuitting = true;
			Debug.Log("Application.Quit");
		}
	}
}
