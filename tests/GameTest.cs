using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a new run of the program: an empty scene, fresh clocks, no singletons, and its own
// save folder.
public abstract class GameTest : IDisposable
{
	protected readonly string saveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Application.persistentDataPath = saveDir;
		Restart();
	}

	// Ends this run and starts a new one on the same save folder.
	protected static void Restart()
	{
		Engine.Reset();
		foreach (Type t in typeof(RWData).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (f.IsInitOnly || f.IsLiteral) continue;
				// A singleton made on first use starts unmade (with its hasInit flag); a plain one the type
				// makes as it loads (a public Instance that is no engine object) starts anew.
				if (f.FieldType == t && f.Name.Equals("instance", StringComparison.OrdinalIgnoreCase))
					f.SetValue(null, f.IsPublic && !typeof(UnityEngine.Object).IsAssignableFrom(t) ? Activator.CreateInstance(t, true) : null);
				else if (f.Name == "hasInit" && f.FieldType == typeof(bool))
					f.SetValue(null, false);
			}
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
