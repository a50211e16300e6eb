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
				if (!f.IsInitOnly && !f.IsLiteral && f.FieldType == t && f.Name.Equals("instance", StringComparison.OrdinalIgnoreCase))
					// A plain class whose static initializer makes its singleton gets a new one, as a new run has.
					f.SetValue(null, t.TypeInitializer != null && !t.IsSubclassOf(typeof(UnityEngine.Object)) ? Activator.CreateInstance(t, true) : null);
				else if (!f.IsInitOnly && f.FieldType == typeof(bool) && f.Name == "hasInit")
					f.SetValue(null, false); // a lazily made singleton or setting is made again on first use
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
