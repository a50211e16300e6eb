/*
 * Top bar showing the saved money and gem counts, with buttons that open the purchase dialog and a
 * back action. Refresh rereads both counts from the game data, and entering always shows the
 * main-menu back button, backButton[0]; ChangeMenu(false) swaps to backButton[1].
 */
using UnityEngine;

public class TopMenu : ShellMenu
{
	public UILabel money;
	public UILabel gem;
	public GameObject[] backButton;

	public override void Init()
	{
		base.Init();
		this.Refresh();
	}

	public override void OnEnter()
	{
		base.OnEnter();
		this.Refresh();
		this.ChangeMenu(true);
	}

	public override void Refresh()
	{
		base.Refresh();
		this.money.text = AppManager.Instance.StoreManager.gameData.moneyNum.ToString();
		this.gem.text = AppManager.Instance.StoreManager.gameData.gemNum.ToString();
	}

	public void AddGemAction()
	{
		// Both add actions log the same analytics source and clear FlurrySecond before opening the
		// dialog; the gem button opens the SOFT purchase and the money button the HARD one.
		Platform.FlurryLogEventMap(FlurryTitle.ChargeSoure, FlurryEvent.Direct, "show");
		DialogPurchase.FlurryFirst = FlurryEvent.Direct;
		DialogPurchase.FlurrySecond = string.Empty;
		ShellManager.Instance.ShowDialogPurchase(ECurrencyType.SOFT, null);
	}

	public void AddMoneyAction()
	{
		Platform.FlurryLogEventMap(FlurryTitle.ChargeSoure, FlurryEvent.Direct, "show");
		DialogPurchase.FlurryFirst = FlurryEvent.Direct;
		DialogPurchase.FlurrySecond = string.Empty;
		ShellManager.Instance.ShowDialogPurchase(ECurrencyType.HARD, null);
	}

	public void BackAction()
	{
		if (BackKeyManager.Instance != null)
		{
			BackKeyManager.Instance.BackClickInGame();
		}
	}

	public void ChangeMenu(bool isMainMenu)
	{
		if (isMainMenu)
		{
			this.backButton[0].SetActiveRecursively(true);
			this.backButton[1].SetActiveRecursively(false);
		}
		else
		{
			this.backButton[0].SetActiveRecursively(false);
			this.backButton[1].SetActiveRecursively(true);
		}
	}
}
