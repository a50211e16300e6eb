/*
 * Keeps audio, notification, rating and first-run flags, persisted as JSON in PlayerPrefs under
 * prefsKey through RWData.
 */
using UnityEngine;
using Common.Global;

public class SettingData : RWData
{
	public static string prefsKey = "SettingData";

	public bool music = true;

	public bool sound = true;

	public bool notification = true;

	public bool rate = false;

	public bool moreGames = false;

    public bool IsFirstLogin = false;

    public bool IsFirstTutorial = false;
}
