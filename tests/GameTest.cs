using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a new run of the program: an empty scene, fresh clocks, every static of the game and
// its stand-ins back at its first value, and its own save folder.
public abstract class GameTest : IDisposable
{
	static readonly Assembly[] assemblies = { typeof(RWData).Assembly, typeof(UIWidget).Assembly, typeof(Platform).Assembly };
	static readonly Dictionary<FieldInfo, object> firstValues = new Dictionary<FieldInfo, object>();

	protected readonly string saveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	static GameTest()
	{
		var types = new HashSet<Type>();
		foreach (Assembly a in assemblies)
			foreach (Type t in a.GetTypes())
				for (Type b = t; b != null && b.Assembly == a; b = b.BaseType)
					if (!b.ContainsGenericParameters) types.Add(b);
		foreach (Type t in types)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral) firstValues[f] = Copy(f.GetValue(null));
	}

	// Arrays are copied; a plain singleton the type made as it loaded is made anew.
	static object Copy(object value)
	{
		if (value is Array a) return a.Clone();
		if (value != null && !(value is UnityEngine.Object) && assemblies.Contains(value.GetType().Assembly) && value.GetType().GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Any(f => f.FieldType == value.GetType()))
			return Activator.CreateInstance(value.GetType(), true);
		return value;
	}

	protected GameTest()
	{
		Application.persistentDataPath = saveDir;
		Restart();
	}

	// Ends this run and starts a new one on the same save folder.
	protected static void Restart()
	{
		Engine.Reset();
		Engine.Levels.Clear();
		Engine.Levels.AddRange(Enum.GetNames(typeof(E_SceneType)).Select(n => n.ToLower()));
		foreach (var pair in firstValues)
		{
			if (!pair.Key.IsInitOnly) pair.Key.SetValue(null, Copy(pair.Value));
			else if (pair.Value is Array a) Array.Copy(a, (Array)pair.Key.GetValue(null), a.Length);
		}
	}

	// A scene object, under parent where one is given.
	protected static GameObject Obj(string name, Component parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	protected static void Frames(int count, float seconds = 0.1f)
	{
		for (int i = 0; i < count; i++) Engine.Frame(seconds);
	}

	public void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
	}
}
