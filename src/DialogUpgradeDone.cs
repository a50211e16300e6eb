/*
 * Upgrade success dialog: Set only plays the purchase sound, and CloseAction closes it.
 */
using UnityEngine;


public class DialogUpgradeDone : UIDialog
{
	public DialogUpgradeDone()
	{
	}

	public void Set(int id)
	{
		AudioManager.Instance.PlaySound(SoundIds.Buy_succeed);
	}

	public void CloseAction()
	{
		Close();
	}
}
