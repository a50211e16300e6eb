/*
 * Drives the settings dialog and the audio it controls through the shared helpers: the prefab is
 * built and wired, the game started, frames advanced, and results read from the audio sources and,
 * after Restart, from a fresh StoreManager. The theory saves the music and sound flags before
 * restarting, so the new game starts with them, and only then sets the crime level.
 */
using UnityEngine;
using Xunit;

// The settings dialog switches music, sound and notifications, and keeps them when it closes. Rule:
// the saved settings and the crime level choose what plays after a restart.
public class SettingsTests : SchoolTest
{
	[Fact]
	public void SwitchesAreShownAndKeptWhenTheDialogCloses()
	{
		string[] buttons = { "buttonClose", "buttonCredits", "buttonMusic", "buttonSound", "buttonNotification" };
		DialogSetting prefab = Dialog<DialogSetting>();
		foreach (string b in buttons) Child<BoxCollider>(prefab.gameObject, b);
		Wire(prefab, buttons);
		ShellManager shell = StartGame();
		AudioManager audio = AudioManager.Instance;
		AudioSource click = audio.audioSources[(int)SoundIds.Button_click], music = audio.audioSources[(int)SoundIds.BgmGame];
		Frames(1);
		Assert.True(music.isPlaying);

		shell.ShowDialogSetting();
		Frames(1);
		DialogSetting dialog = Popup<DialogSetting>();
		// The sound switch's button sits at x 10 while sound is on; after MusicClick the music
		// button is asserted at -10.
		Assert.Equal(new Vector3(10, 0, 0), dialog.buttonSound.localPosition);
		dialog.SoundClick();
		Frames(11);
		Assert.False(click.isPlaying);
		dialog.MusicClick();
		dialog.NotificationClick();
		Frames(1);
		Assert.False(click.isPlaying);
		Assert.False(music.isPlaying);
		Assert.Equal(new Vector3(-10, 0, 0), dialog.buttonMusic.localPosition);

		dialog.CloseAction();
		Frames(1);
		Assert.Equal(0, shell.popupsRoot.childCount);
		Restart();
		// A new StoreManager reads what was saved when the dialog closed, not the running game's
		// copy.
		SettingData saved = new StoreManager().settingData;
		Assert.False(saved.music);
		Assert.False(saved.sound);
		Assert.False(saved.notification);
	}

	/// <summary>
	/// With music on, crime 0 plays the school theme and crime 2 the chase theme; with music off
	/// neither plays; the click plays only when sound is saved on, so the last check reuses the
	/// sound flag.
	/// </summary>
	[Theory]
	[InlineData(true, true, 0, true, false)]
	[InlineData(true, true, 2, false, true)]
	[InlineData(false, true, 2, false, false)]
	[InlineData(true, false, 0, true, false)]
	public void SavedSettingsAndCrimeChooseWhatPlays(bool music, bool sound, int crime, bool school, bool chase)
	{
		SettingData settings = AppManager.Instance.StoreManager.settingData;
		settings.music = music;
		settings.sound = sound;
		AppManager.Instance.StoreManager.Save();
		Restart();
		StartGame();
		AudioManager audio = AudioManager.Instance;
		// The crime level changes after the game has started, and one frame passes before the
		// themes are checked.
		AppManager.Instance.CrimeManager.CrimeNum = crime;
		Frames(1);
		audio.PlaySound(SoundIds.Button_click);
		Assert.Equal(school, audio.audioSources[(int)SoundIds.BgmGame].isPlaying);
		Assert.Equal(chase, audio.audioSources[(int)SoundIds.BgmChase].isPlaying);
		Assert.Equal(sound, audio.audioSources[(int)SoundIds.Button_click].isPlaying);
	}
}
