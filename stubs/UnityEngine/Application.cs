// Stand-in for the Unity engine's Application: level loading by index or name, the platform and the save folder.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer = 13, Android = 11 }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		// Where PlayerPrefs keeps its file; the start and the tests may point it elsewhere.
		public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "PersistentData");

		// The level loads at the end of this frame.
		public static void LoadLevel(int index) { Engine.RequestLevel(index, Engine.LevelName(index)); }
		public static void LoadLevel(string name) { Engine.RequestLevel(Engine.LevelIndex(name), name); }
		public static AsyncOperation LoadLevelAsync(int index) { return Engine.RequestLevel(index, Engine.LevelName(index)); }

		public static void Quit()
		{
			PlayerPrefs.Save();
			Debug.Log("Application.Quit");
		}
	}
}
