// The start: does the engine's part and no more. It opens the first scene, whose object holds ShellManager
// and the menus wired to it (its Awake sets up the saves, the quality level and the menus, and loads the
// saved scene), answers each level load, and advances frames. Scenes are not written, so a loaded level
// holds only what was kept.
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

		// The scene's objects are wired before they wake, as the engine loads a scene.
		var shell = new GameObject("ShellManager");
		shell.SetActive(false);
		var manager = shell.AddComponent<ShellManager>();
		var top = new GameObject("TopMenu").AddComponent<TopMenu>();
		top.transform.parent = shell.transform;
		top.money = new GameObject("money").AddComponent<UILabel>();
		top.gem = new GameObject("gem").AddComponent<UILabel>();
		manager.TopMenu = top;
		manager.AllMenu = new ShellMenu[] { top };
		shell.SetActive(true);

		Debug.Log((firstRun ? "First run: saved record created" : "Saved record loaded") + " (IsFirst " + AppManager.Instance.StoreManager.gameData.IsFirst + ")");
		Debug.Log("Quality: " + QualityManager.CurrentQuality);
		Debug.Log("Menus initialised: top bar shows money " + top.money.text + ", gems " + top.gem.text);

		for (int i = 0; i < frames; i++) Engine.Frame(1f / 30f);
		Debug.Log("Ran " + Time.frameCount + " frames; level " + Application.loadedLevel + " (" + Application.loadedLevelName + ")");
	}
}
