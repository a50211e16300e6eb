using UnityEngine;
using Xunit;

// Job 2: progress and settings are saved and come back after a restart.
public class SaveTests : GameTest
{
	[Fact]
	public void SettingsComeBackAfterRestart()
	{
		var settings = RWData.Load<SettingData>(SettingData.prefsKey);
		Assert.True(settings.music);
		settings.music = false;
		settings.IsFirstLogin = true;
		settings.Save(SettingData.prefsKey);
		PlayerPrefs.Save();

		Restart();
		var loaded = RWData.Load<SettingData>(SettingData.prefsKey);
		Assert.False(loaded.music);
		Assert.True(loaded.IsFirstLogin);
		Assert.True(loaded.sound);
	}
}
