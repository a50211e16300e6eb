using System;
using UnityEngine;

// A run started as the first scene holds it: the object with ShellManager (its menus and popups root) and
// the one with AudioManager, both kept across level loads. Dialog prefabs lie aside until ShellManager
// clones them.
public abstract class ShellTest : GameTest
{
	protected ShellManager shell;
	protected TopMenu top;
	protected AudioManager audio;

	protected static GameObject Child(GameObject parent, string name)
	{
		return Obj(name, parent.transform);
	}

	// A child object of parent carrying T.
	protected static T Add<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}

	// A prefab: an asset, not running, which Instantiate clones into the scene.
	protected static GameObject Prefab(string name)
	{
		var assets = new GameObject("Assets");
		assets.SetActive(false);
		UnityEngine.Object.DontDestroyOnLoad(assets);
		return Child(assets, name);
	}

	protected static T Dialog<T>(string name) where T : UIDialog
	{
		GameObject go = Prefab(name);
		T dialog = go.AddComponent<T>();
		dialog.controller = go.AddComponent<ControlStateController>();
		return dialog;
	}

	static T Menu<T>(GameObject parent, string name) where T : ShellMenu
	{
		T menu = Add<T>(parent, name);
		menu.mainController = menu.gameObject.AddComponent<ControlStateController>();
		return menu;
	}

	// The popup ShellManager cloned last.
	protected T Popup<T>() where T : Component
	{
		return shell.popupsRoot.GetChild(shell.popupsRoot.childCount - 1).GetComponent<T>();
	}

	// Wakes the first scene; scene fills in what the path under test needs before it wakes.
	protected void Boot(Action<ShellManager> scene = null)
	{
		var sounds = new GameObject("AudioManager");
		sounds.SetActive(false);
		audio = sounds.AddComponent<AudioManager>();
		audio.soundIds = new SoundIds[29];
		audio.audioSources = new AudioSource[29];
		for (int i = 0; i < 29; i++)
		{
			audio.soundIds[i] = (SoundIds)i;
			audio.audioSources[i] = sounds.AddComponent<AudioSource>();
			audio.audioSources[i].clip = new AudioClip { length = 1f };
			audio.audioSources[i].loop = i >= (int)SoundIds.BgmGame;
		}
		AudioSource voice = sounds.AddComponent<AudioSource>();
		audio.hitMan = audio.hitWoman = audio.hiMan = audio.hiWoman = audio.screamMan = audio.hey = audio.laughMan = new[] { voice };
		sounds.SetActive(true);

		var go = new GameObject("ShellManager");
		go.SetActive(false);
		shell = go.AddComponent<ShellManager>();
		shell.popupsRoot = Child(go, "Popups").transform;
		top = Menu<TopMenu>(go, "TopMenu");
		top.money = Add<UILabel>(top.gameObject, "Money");
		top.gem = Add<UILabel>(top.gameObject, "Gem");
		top.backButton = new[] { Child(top.gameObject, "Back"), Child(top.gameObject, "BackMain") };
		shell.TopMenu = top;
		shell.BlankMenu = Menu<ShellMenu>(go, "BlankMenu");
		shell.AllMenu = new ShellMenu[] { top, shell.BlankMenu };
		scene?.Invoke(shell);
		go.SetActive(true);
	}
}
