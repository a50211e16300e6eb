// Stand-in for the Unity engine's PlayerPrefs: keys kept in a file under Application.persistentDataPath,
// written at Save (and at Quit), so what was saved is there again after a restart.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return values;
			}
		}

		// Drops what was not saved and reads the file again, as a new run of the program does.
		internal static void Reload() { values = null; }

		public static void SetString(string key, string value) { Values[key] = "s" + value; }
		public static void SetInt(string key, int value) { Values[key] = "i" + value.ToString(CultureInfo.InvariantCulture); }

		public static string GetString(string key)
		{
			return Values.TryGetValue(key, out string v) && v[0] == 's' ? v.Substring(1) : "";
		}
		public static int GetInt(string key, int defaultValue)
		{
			return Values.TryGetValue(key, out string v) && v[0] == 'i' ? int.Parse(v.Substring(1), CultureInfo.InvariantCulture) : defaultValue;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}
}
