using UnityEngine;
using Xunit;

// Job 4: the top bar shows the saved money and gems, menus switch through ShellManager.SetActiveMenu, and
// the back key, through BackKeyManager, asks to exit from a blank menu.
public class MenuTests : ShellTest
{
	[Fact]
	public void TopBarShowsSavedMoneyMenusSwitchAndBackKeyAsksToExit()
	{
		AppManager.Instance.StoreManager.gameData.moneyNum = 2500;
		AppManager.Instance.StoreManager.gameData.gemNum = 35;
		AppManager.Instance.StoreManager.Save();
		Restart();
		DialogExitGame exitPrefab = Dialog<DialogExitGame>("DialogExitGame");
		exitPrefab.button = Child(exitPrefab.gameObject, "Button").transform;
		exitPrefab.label = Child(exitPrefab.gameObject, "Label").transform;
		Boot(s => s.DialogExitGame = exitPrefab.gameObject);
		Frames(1);
		Assert.Equal("2500", top.money.text);
		Assert.Equal("35", top.gem.text);

		shell.SetActiveMenu(shell.BlankMenu);
		Assert.Equal(ControlStateController.ControlState.BringIn, shell.BlankMenu.Controller.State);
		Assert.False(top.backButton[0].activeSelf);
		Assert.True(top.backButton[1].activeSelf);

		Input.PressKey(KeyCode.Escape);
		Frames(1);
		DialogExitGame exit = Popup<DialogExitGame>();
		Assert.Equal(new Vector3(0, -180, 0), exit.button.localPosition);
		exit.NoAction();
		Frames(1);
		Assert.Equal(0, shell.popupsRoot.childCount);
	}
}
