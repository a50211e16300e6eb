/*
 * Drives the main menu screen: on entry it switches the view to the big map with the world camera
 * off, hides the sale and daily pack offers that the sale data says are not current, and may point
 * tutorial hand 8 at one unlocked item. Refresh repeats the offer checks. On exit, if a hint was
 * shown, it saves the game data, marking the gloves tutorial done when that was the hint.
 * ShowMoreGames records the visit so the red point stays hidden on later entries.
 */
using UnityEngine;

public class MainMenu : ShellMenu
{
	public GameObject Sale;
	public GameObject SaleLabel;
	public GameObject DailyPack;
	public GameObject DailyLabel;
	public MapBlackBoard map;
	public GameObject RedPoint;
	public GameObject Task;
	public UIAds ads;
	/// <summary>
	/// -1 means no tutorial hint was shown on this entry; 0, 1 and 2 stand for the gloves, bat and
	/// sling branches.
	/// </summary>
	private int tutorialId;

	public override void Init()
	{
	}

	public override void OnEnter()
	{
		base.OnEnter();
		this.ads.IsShow = true;
		ShellManager.Instance.TopMenu.Refresh();
		MonoInstance<UIPlaying>.Instance.ShowMap();
		GameCamera.Instance.MainCamera.gameObject.SetActiveRecursively(false);
		MiniMapManager.Instance.ShowBigMap();
		this.map.Init();
		// Offers are only hidden here; nothing in this class activates them again.
		if (!AppManager.Instance.StoreManager.gameData.SaleData.IsShow())
		{
			this.Sale.SetActiveRecursively(false);
			this.SaleLabel.SetActiveRecursively(false);
		}
		if (!AppManager.Instance.StoreManager.gameData.SaleData.IsDaily())
		{
			this.DailyLabel.SetActiveRecursively(false);
			this.DailyPack.SetActiveRecursively(false);
		}
		// Once the player has opened more games, the red point notification stays hidden.
		if (AppManager.Instance.StoreManager.settingData.moreGames)
		{
			this.RedPoint.SetActiveRecursively(false);
		}
		// Reset on each entry; the first unlocked item whose tutorial is not done, checked in the
		// order gloves, bat, sling, gets the hint, so at most one hint is shown.
		this.tutorialId = -1;
		if (!AppManager.Instance.StoreManager.gameData.TutorialGloves && !AppManager.Instance.StoreManager.gameData.LockGloves)
		{
			this.tutorialId = 0;
			ShellManager.Instance.TutorialMenu.hand[8].SetActiveRecursively(true);
		}
		else if (!AppManager.Instance.StoreManager.gameData.TutorialBat && !AppManager.Instance.StoreManager.gameData.LockBat)
		{
			this.tutorialId = 1;
			ShellManager.Instance.TutorialMenu.hand[8].SetActiveRecursively(true);
		}
		else if (!AppManager.Instance.StoreManager.gameData.TutorialSling && !AppManager.Instance.StoreManager.gameData.LockSling)
		{
			this.tutorialId = 2;
			ShellManager.Instance.TutorialMenu.hand[8].SetActiveRecursively(true);
		}
		// On the lowest quality setting the task entry is hidden.
		if (QualityManager.CurrentQuality == Quality.Worst)
		{
			this.Task.SetActiveRecursively(false);
		}
	}

	public override void OnExit()
	{
		this.map.Leave();
		this.ads.IsShow = false;
		this.ads.HideAll();
		// Only an entry that showed a hint saves and hides hand 8 on exit.
		if (this.tutorialId != -1)
		{
			if (this.tutorialId == 0)
			{
				AppManager.Instance.StoreManager.gameData.TutorialGloves = true;
			}
			AppManager.Instance.StoreManager.Save();
			ShellManager.Instance.TutorialMenu.hand[8].SetActiveRecursively(false);
		}
	}

	public override void Refresh()
	{
		if (!AppManager.Instance.StoreManager.gameData.SaleData.IsShow())
		{
			this.Sale.SetActiveRecursively(false);
			this.SaleLabel.SetActiveRecursively(false);
		}
		if (!AppManager.Instance.StoreManager.gameData.SaleData.IsDaily())
		{
			this.DailyLabel.SetActiveRecursively(false);
			this.DailyPack.SetActiveRecursively(false);
		}
	}

	public void UpdateRedPoint()
	{
		this.RedPoint.SetActiveRecursively(false);
	}

	public void ShowMoreGames()
	{
		// Stored and saved before opening, so the red point also stays hidden on the next OnEnter.
		AppManager.Instance.StoreManager.settingData.moreGames = true;
		AppManager.Instance.StoreManager.Save();
		this.UpdateRedPoint();
		Platform.ShowMoreGames();
	}

	public void ShowSale()
	{
		ShellManager.Instance.ShowDialogSale(AppManager.Instance.StoreManager.gameData.SaleData.id);
	}

	public void ShowDailyPack()
	{
		// The daily pack opens sale dialog id 3 rather than the current sale's id.
		ShellManager.Instance.ShowDialogSale(3);
	}

	public void ShowLevel()
	{
		ShellManager.Instance.ShowDialogLevel();
	}

	private void Awake()
	{
		UnityEngine.Debug.Log("MainMenu-Awake");
		Platform.ShowFullScreenExitSmall();
	}
}
