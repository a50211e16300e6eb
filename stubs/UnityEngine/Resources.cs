// Stand-in for the Unity engine's Resources: a text asset is read from Resources/path.* beside the program;
// a GameObject asset that is not there (no prefabs were shipped) is a blank placeholder named after the path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (loaded.TryGetValue(path, out Object asset) && asset && systemTypeInstance.IsInstanceOfType(asset)) return asset;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file != null) asset = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			else if (systemTypeInstance.IsAssignableFrom(typeof(GameObject))) asset = new GameObject(Path.GetFileName(path), true);
			else return null;
			loaded[path] = asset;
			return asset;
		}

		// A new run has loaded nothing yet.
		internal static void Clear() { loaded.Clear(); }

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset(byte[] data) { this.data = data; }
		public byte[] bytes { get { return data; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
	}
}
