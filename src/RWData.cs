/*
 * Save writes the instance as LitJson text to PlayerPrefs under a key; Load parses it back, or
 * returns a new T when nothing is stored.
 */
using UnityEngine;
using Common.Global;

public class RWData
{
	public string ToJsonString()
	{
		return LitJson.JsonMapper.ToJson(this);
	}

	// 持久化保存数据
	public void Save(string prefsKey)
	{
		PlayerPrefs.SetString(prefsKey, ToJsonString());
	}

	// 从存档中读取数据
	public static T Load<T>(string prefsKey)
		where T : new()
	{
		string jsonString = PlayerPrefs.GetString(prefsKey);
		if (jsonString != null && jsonString != string.Empty)
		{
			return LitJson.JsonMapper.ToObject<T>(jsonString);
		}
		return default(T) != null ? default(T) : new T();
	}
}
