// The start: does the engine's part and no more. It opens the first scene, whose object holds ShellManager
// (its Awake sets up the saves, the quality level and the menus, and loads the saved scene), answers each
// level load, and advances frames. Scenes are not written, so a loaded level holds only what was kept.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		int frames = args.Length > 0 ? int.Parse(args[0]) : 60;
		Engine.Levels.AddRange(Enum.GetNames(typeof(E_SceneType)).Select(n => n.ToLower()));
		Engine.LevelLoaded += (index, name) => Debug.Log("Level loaded: " + index + " (" + name + ")");

		bool firstRun = !PlayerPrefs.HasKey(GameData.prefsKey);
		new GameObject("ShellManager").AddComponent<ShellManager>();
		Debug.Log(firstRun ? "First run: saved record created" : "Saved record loaded");
		Debug.Log("Quality: " + QualityManager.CurrentQuality + ", menus initialised: " + ShellManager.Instance.AllMenu.Length);

		for (int i = 0; i < frames; i++) Engine.Frame(1f / 30f);
		Debug.Log("Ran " + Time.frameCount + " frames; level " + Application.loadedLevel + " (" + Application.loadedLevelName + ")");
	}
}
