using System.Linq;
using UnityEngine;
using Xunit;

// The rocket car game, steering through traffic on a scrolling road, scored per car passed.
public class RocketCarTests : SchoolTest
{
	readonly ModeManager mode;
	DialogRocketCar dialog;
	RocketManager game;
	RocketButton left, right, speed;

	public RocketCarTests()
	{
		mode = AppManager.Instance.ModeManager;
		mode.MainNum = mode.SideNum = mode.ClassNum = -1;
		mode.ModeType = E_GameMode.Game;
	}

	static Transform At(Component parent, float x, float y)
	{
		Transform t = Obj("point", parent).transform;
		t.localPosition = new Vector3(x, y, 0);
		return t;
	}

	// The car game's dialog as its prefab holds it, opened by the shell: a road of eight pieces 200 wide,
	// traffic pools of the given sizes (a lane keeper, three moving cars, none, a truck), the car; and the
	// end dialog.
	void Build(params int[] pool)
	{
		Wire(Dialog<DialogCarEnd>(), "labelScore", "labelBestScore");
		for (int i = 0; i < 6; i++)
		{
			var ai = Prefab<RocketCar>("Rocket/Car" + i);
			ai.Type = (E_CarType)i;
			ai.Width = 15;
			ai.Height = 30;
			ai.Speed = 200;
		}
		var prefab = Dialog<DialogRocketCar>();
		RocketManager parts = prefab.Manager = prefab.gameObject.AddComponent<RocketManager>();
		Wire(parts, "labelScore", "labelSpeed", "roadCondition", "Car");
		parts.roadCondition.pathInfo = Children(parts.roadCondition.gameObject, "path", 4).Select(p => p.AddComponent<PathInfo>()).ToList();
		parts.GameCarCache = pool.Select((n, i) => new CarCache { Type = (E_CarType)i, MaxCount = n }).ToList();
		for (int i = 0; i < 8; i++)
		{
			var road = Child<RocketBg>(parts.gameObject, "road" + i);
			road.LeftPoint = new[] { At(road, -100, -360), At(road, -100, 360) };
			road.RightPoint = new[] { At(road, 100, -360), At(road, 100, 360) };
		}
		for (int i = 0; i < 2; i++) Child<RocketExplode>(parts.gameObject, "explode" + i).arry = Children(parts.gameObject, "frame" + i, 4);
		parts.Car.transform.localPosition = new Vector3(0, -200, 0);
		var drive = parts.Car.AddComponent<RocketPlayer>();
		drive.Manager = parts;
		drive.Width = 10;
		drive.Height = 20;
		Child<RocketButton>(parts.gameObject, "left");
		Child<RocketButton>(parts.gameObject, "right").Type = E_RocketButtonType.RIGHT;
		Child<RocketButton>(parts.gameObject, "speed").Type = E_RocketButtonType.SPEED;

		ShellManager shell = StartGame();
		Frames(1);
		var black = Obj("BlackScreen", null, false).AddComponent<BlackScreen>();
		Wire(black, "black");
		black.gameObject.SetActive(true);
		Obj("LevelController").AddComponent<LevelController>();
		shell.popupsRoot.localScale = Vector3.one * 0.0035f;
		shell.ShowDialogRocketCar();
		dialog = Popup<DialogRocketCar>();
		game = dialog.Manager;
		left = Child<RocketButton>(game.gameObject, "left");
		right = Child<RocketButton>(game.gameObject, "right");
		speed = Child<RocketButton>(game.gameObject, "speed");
	}

	[Fact]
	public void CarPassesTrafficUntilItLeavesTheRoad()
	{
		// Only cars that keep their lane, and the car between the middle lanes: nothing it meets.
		Build(6, 0, 0, 0, 0, 6);
		Frames(1);
		speed.SendMessage("OnPress", true);
		Frames(20);
		Assert.Equal("400.00", game.labelSpeed.text);
		// Each car passed scores 50; past 100 points the traffic level rises.
		for (int i = 0; i < 2000 && game.score < 150; i++) Frames(1);
		Assert.True(game.score >= 150);
		Assert.Equal(game.score.ToString(), game.labelScore.text);
		Frames(1);
		Assert.Equal(0, game.score % 50);
		Assert.Equal(1, LevelController.levelNum);

		// Steering left runs it off the road: it blows up, the best score is saved, the end dialog follows.
		left.SendMessage("OnPress", true);
		Frames(10);
		Assert.False(game.Car.activeSelf);
		int score = game.score;
		Assert.Equal(score, AppManager.Instance.StoreManager.gameData.GameHighestScore);
		Frames(21);
		var end = ShellManager.Instance.GetComponentInChildren<DialogCarEnd>();
		Assert.Equal((score.ToString(), score.ToString()), (end.labelScore.text, end.labelBestScore.text));
		end.CloseAction();
		Frames(1);
		Assert.True(dialog == null);
		Assert.True(mode.GameIsOver);
		Assert.Equal(score, mode.GameScore);
	}

	// Rule: a crash into traffic ends the round on the road, and a score below the best leaves the best.
	[Fact]
	public void ATruckEndsTheRoundAndALowerScoreKeepsTheBest()
	{
		AppManager.Instance.StoreManager.gameData.GameHighestScore = 100000;
		Build(0, 0, 0, 0, 0, 6);
		Frames(1);
		speed.SendMessage("OnPress", true);
		Frames(1, 0.05f);

		// Steered into the second lane, the car meets a truck: the round ends on the road.
		right.SendMessage("OnPress", true);
		Frames(6, 0.05f);
		right.SendMessage("OnPress", false);
		float x = game.Car.transform.localPosition.x;
		Assert.InRange(x, 6, 36);
		var drive = game.Car.GetComponent<RocketPlayer>();
		for (int i = 0; i < 4000 && !drive.isOver; i++) Frames(1, 0.05f);
		Assert.False(game.Car.activeSelf);
		Assert.Equal(x, game.Car.transform.localPosition.x);

		int score = game.score;
		Frames(41, 0.05f);
		var end = ShellManager.Instance.GetComponentInChildren<DialogCarEnd>();
		Assert.Equal((score.ToString(), "100000"), (end.labelScore.text, end.labelBestScore.text));
		Assert.Equal(100000, AppManager.Instance.StoreManager.gameData.GameHighestScore);
	}
}
