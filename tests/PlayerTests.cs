using UnityEngine;
using Xunit;

// Open-world play. The stick moves the player and the minimap camera follows; the bat button
// puts the bat in the hand and its buttons on the HUD; the drink button drinks from the stock; shots
// count toward a shooting point.
public class PlayerTests : SchoolTest
{
	[Fact]
	public void PlayerMovesChangesWeaponAndDrinks()
	{
		GameData data = Saved(22);
		data.TutorialDrink = true;
		data.VMNum[0] = 2;
		AppManager.Instance.StoreManager.playerBaseData.Heath = 40;
		AppManager.Instance.StoreManager.Save();
		StartGame();
		ComponentPlayer player = LoadSchool();
		Play(1);
		var ui = MonoInstance<UIPlaying>.Instance;

		// Thumb pushed up past the stick's rim: straight ahead, seen from the camera. The stick tells
		// it is held each frame until it is let go.
		int held = 0;
		MyJoystick.On_JoystickHolding += joystick => held++;
		UICamera.currentTouch.pos = new Vector2(Screen.width / 2, Screen.height / 2 + 200);
		ui.Joystick.gameObject.SendMessage("OnPress", true);
		Play(2);
		Assert.Equal(60, held);
		ui.Joystick.gameObject.SendMessage("OnPress", false);
		Play(1);
		Assert.Equal(60, held);
		// Saved facing is +x, and the camera looks that way from behind.
		Vector3 pos = player.transform.position;
		Assert.InRange(pos.x, -46f, -40f);
		Assert.Equal(15.9f, pos.z, 2);
		Assert.Equal(pos.x * 0.75f, MiniMapManager.Instance.miniCamera.transform.localPosition.x, 2);

		ui.ButtonUseBat();
		Play(0.5f);
		Assert.Equal(E_WeaponType.Bat, player.Owner.WeaponsComponent.CurrentWeapon);
		Assert.Equal("Bip001 R Hand", player.Owner.Bat.transform.parent.name);
		Assert.True(ui.dialogGame.ButtonArry[(int)E_ButtonType.Attack].active);

		Play(1);
		ui.ButtonDrink();
		Assert.Equal(90, player.Owner.BlackBoard.Health);
		Assert.Equal(1, AppManager.Instance.StoreManager.gameData.VMNum[0]);
		Assert.Equal("X 1", ui.dialogGame.ButtonArry[(int)E_ButtonType.Drink].transform.Find("Label").GetComponent<UILabel>().text);

		// Thirty shots give one shooting point; the shots before it leave the stat as it was.
		data.ShootNum = 40;
		AppManager.Instance.AddShot();
		Assert.Equal(40, data.ShootNum);
		for (int i = 1; i < 30; i++) AppManager.Instance.AddShot();
		Assert.Equal((41, 1), (data.ShootNum, data.ExtraShootNum));
	}
}
