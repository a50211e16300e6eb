/*
 * Saves changed money, a mission flag, the music setting and the player's scene and place,
 * restarts, and reads them back through a new StoreManager.
 */
using UnityEngine;
using Xunit;

// Progress and settings are saved and come back after a restart.
public class SaveTests : GameTest
{
	[Fact]
	public void ProgressAndSettingsComeBackAfterRestart()
	{
		var store = new StoreManager();
		store.gameData.Init();
		store.gameData.moneyNum = 1234;
		store.gameData.MissionData[3].completeFlag[1] = true;
		store.settingData.music = false;
		store.playerBaseData.Type = E_SceneType.CLUB;
		store.playerBaseData.PlayerPos.SetVector(new Vector3(1.5f, 0f, -2f));
		store.Save();

		Restart();
		var loaded = new StoreManager();
		Assert.True(loaded.gameData.IsFirst);
		Assert.Equal(1234, loaded.gameData.moneyNum);
		Assert.True(loaded.gameData.MissionData[3].completeFlag[1]);
		Assert.False(loaded.settingData.music);
		// Sound was not changed and reads true.
		Assert.True(loaded.settingData.sound);
		Assert.Equal(E_SceneType.CLUB, loaded.playerBaseData.Type);
		// The saved x of 1.5 reads back as 150.
		Assert.Equal(150, loaded.playerBaseData.PlayerPos.x);
	}
}
