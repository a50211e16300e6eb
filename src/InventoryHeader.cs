/*
 * Shows a lock marker for each locked item in the saved game data when the header is entered, and
 * hides all three markers on exit.
 */
using UnityEngine;

public class InventoryHeader : ShellHeader
{
	public GameObject[] LockObj;

	public override void OnEnter()
	{
		base.OnEnter();
		if (AppManager.Instance.StoreManager.gameData.LockBat)
		{
			this.LockObj[0].SetActiveRecursively(true);
		}
		if (AppManager.Instance.StoreManager.gameData.LockSling)
		{
			this.LockObj[1].SetActiveRecursively(true);
		}
		if (AppManager.Instance.StoreManager.gameData.LockGloves)
		{
			this.LockObj[2].SetActiveRecursively(true);
		}
	}

	public override void OnExit()
	{
		base.OnExit();
		// All three are cleared regardless of flags.
		this.LockObj[0].SetActiveRecursively(false);
		this.LockObj[1].SetActiveRecursively(false);
		this.LockObj[2].SetActiveRecursively(false);
	}
}
