/*
 * Starts the first scene through the shared helpers and checks the save, the hidden top menu and
 * the scene load. It also builds a LoadingScene by hand and checks which level it loads, and fakes
 * system and graphics memory to check the chosen quality. Saves made before Restart are what
 * StartGame reads back, and a fresh StoreManager reads what is left afterwards.
 */
using UnityEngine;
using Xunit;

// The first scene wakes (a first install saves a new record, the menus are set up hidden, the saved
// scene loads); the loading scene loads the portal's scene. Rule: the quality level and what the lowest
// one keeps of the save.
public class StartTests : SchoolTest
{
	[Fact]
	public void FirstSceneSavesNewRecordSetsUpMenusAndLoadsSavedScene()
	{
		ShellManager shell = StartGame();
		TopMenu top = (TopMenu)shell.TopMenu;
		Assert.True(AppManager.Instance.StoreManager.gameData.IsFirst);
		Assert.Equal("1000", top.money.text);
		Assert.Equal(ControlStateController.ControlState.Inactive, top.Controller.State);

		// A second ShellManager is added; the asserts below show the first one stays the instance
		// and stays active.
		new GameObject("ShellManager").AddComponent<ShellManager>();
		Frames(1);
		Assert.Equal((int)E_SceneType.SCHOOL, Application.loadedLevel);
		Assert.Same(shell, ShellManager.Instance);
		Assert.True(shell.gameObject.activeInHierarchy);

		Restart();
		Assert.True(new StoreManager().gameData.IsFirst);
	}

	[Theory]
	[InlineData(E_SceneType.CLUB, E_SceneType.CLUB, false)]
	[InlineData(E_SceneType.LOADING, E_SceneType.DORM, true)]
	public void LoadingSceneLoadsThePortalsScene(E_SceneType portal, E_SceneType loaded, bool woman)
	{
		AppManager.Instance.PortalData = new PortalData { type = portal };
		var go = new GameObject("LoadingScene");
		// Adding the component while the object is inactive delays its Awake, so the loading bar
		// is set before it runs.
		go.SetActive(false);
		go.AddComponent<LoadingScene>().loading = Child<UISprite>(go, "Bar");
		go.SetActive(true);
		Frames(5);
		Assert.Equal((int)loaded, Application.loadedLevel);
		Assert.Equal(woman, AppManager.Instance.isWoman);
	}

	/// <summary>
	/// With 2048 memory, 512 graphics gives High and 0 gives Medium; with 200 or 512 memory, Worst
	/// loads the school instead of the saved club, and saved MainNum 5 becomes 22 while 2 stays 2.
	/// </summary>
	[Theory]
	[InlineData(2048, 512, 5, Quality.High, E_SceneType.CLUB, 5)]
	[InlineData(2048, 0, 5, Quality.Medium, E_SceneType.CLUB, 5)]
	[InlineData(200, 512, 5, Quality.Worst, E_SceneType.SCHOOL, 22)]
	[InlineData(512, 64, 2, Quality.Worst, E_SceneType.SCHOOL, 2)]
	public void QualityFromMemoryAndWhatTheLowestKeeps(int memory, int graphics, int savedMain, Quality quality, E_SceneType scene, int mainNum)
	{
		StoreManager store = AppManager.Instance.StoreManager;
		store.playerBaseData.Type = E_SceneType.CLUB;
		store.gameData.MainNum = savedMain;
		store.Save();
		Restart();
		int memoryBefore = SystemInfo.systemMemorySize, graphicsBefore = SystemInfo.graphicsMemorySize;
		SystemInfo.systemMemorySize = memory;
		SystemInfo.graphicsMemorySize = graphics;
		// The faked memory sizes are restored even if starting fails, so later tests see the real
		// values.
		try
		{
			StartGame();
			Frames(1);
		}
		finally
		{
			SystemInfo.systemMemorySize = memoryBefore;
			SystemInfo.graphicsMemorySize = graphicsBefore;
		}
		Assert.Equal(quality, QualityManager.CurrentQuality);
		Assert.Equal((int)scene, Application.loadedLevel);
		Assert.Equal(mainNum, new StoreManager().gameData.MainNum);
	}
}
