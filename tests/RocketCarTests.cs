using System.Linq;
using UnityEngine;
using Xunit;

// Job 18: the rocket car game, steering through traffic on a scrolling road, scored per car passed.
public class RocketCarTests : GameTest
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

	// The shell with the end dialog, and the car game's dialog as its prefab holds it: a road of eight pieces
	// 200 wide, traffic pools of the given sizes (a lane keeper, three moving cars, none, a truck), the car.
	void Build(params int[] pool)
	{
		var shell = Obj("Shell", null, false).AddComponent<ShellManager>();
		shell.popupsRoot = shell.transform;
		shell.DialogCarEnd = (GameObject)Resources.Load("DialogCarEnd");
		if (!shell.DialogCarEnd.GetComponent<DialogCarEnd>())
		{
			var end = shell.DialogCarEnd.AddComponent<DialogCarEnd>();
			end.controller = shell.DialogCarEnd.AddComponent<ControlStateController>();
			end.labelScore = Add<UILabel>(end.transform);
			end.labelBestScore = Add<UILabel>(end.transform);
		}
		shell.gameObject.SetActive(true);
		Frames(1);
		var black = Obj("BlackScreen", null, false).AddComponent<BlackScreen>();
		black.black = Add<UISprite>(black);
		black.gameObject.SetActive(true);
		Obj("LevelController").AddComponent<LevelController>();

		for (int i = 0; i < 6; i++)
		{
			var car = (GameObject)Resources.Load("Rocket/Car" + i);
			if (car.GetComponent<RocketCar>()) continue;
			var ai = car.AddComponent<RocketCar>();
			ai.Type = (E_CarType)i;
			ai.Width = 15;
			ai.Height = 30;
			ai.Speed = 200;
		}
		var root = Obj("UIRoot");
		dialog = Obj("DialogRocketCar", root.transform, false).AddComponent<DialogRocketCar>();
		dialog.controller = dialog.gameObject.AddComponent<ControlStateController>();
		game = dialog.Manager = dialog.gameObject.AddComponent<RocketManager>();
		game.labelScore = Add<UILabel>(game);
		game.labelSpeed = Add<UILabel>(game);
		game.roadCondition = Add<RoadCondition>(game);
		game.roadCondition.pathInfo = Enumerable.Range(0, 4).Select(i => Add<PathInfo>(game)).ToList();
		game.GameCarCache = pool.Select((n, i) => new CarCache { Type = (E_CarType)i, MaxCount = n }).ToList();
		for (int i = 0; i < 8; i++)
		{
			var road = Add<RocketBg>(game);
			road.LeftPoint = new[] { At(road, -100, -360), At(road, -100, 360) };
			road.RightPoint = new[] { At(road, 100, -360), At(road, 100, 360) };
		}
		for (int i = 0; i < 2; i++) Add<RocketExplode>(game).arry = Enumerable.Range(0, 4).Select(n => Obj("frame", game)).ToArray();
		var player = game.Car = Obj("Car", game);
		player.transform.localPosition = new Vector3(0, -200, 0);
		var drive = player.AddComponent<RocketPlayer>();
		drive.Manager = game;
		drive.Width = 10;
		drive.Height = 20;
		left = Add<RocketButton>(game);
		right = Add<RocketButton>(game);
		right.Type = E_RocketButtonType.RIGHT;
		speed = Add<RocketButton>(game);
		speed.Type = E_RocketButtonType.SPEED;
		dialog.gameObject.SetActive(true);
		root.transform.localScale = Vector3.one * 0.0035f;
		dialog.Set();
		dialog.Show();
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
		for (int i = 0; i < 2000 && game.score < 150; i++) Frames(1);
		Assert.True(game.score >= 150);
		Assert.Equal(game.score.ToString(), game.labelScore.text);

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

	[Fact]
	public void PassedCarsScoreAndATruckEndsTheRound()
	{
		AppManager.Instance.StoreManager.gameData.GameHighestScore = 100000;
		Build(0, 0, 0, 0, 0, 6);
		Frames(1);
		speed.SendMessage("OnPress", true);
		// Each car passed scores 50; past 100 points the traffic level rises.
		Frames(1, 0.05f);
		Assert.Equal(0, LevelController.levelNum);
		for (int i = 0; i < 2000 && game.score < 150; i++) Frames(1, 0.05f);
		Frames(1, 0.05f);
		Assert.Equal(0, game.score % 50);
		Assert.Equal(1, LevelController.levelNum);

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

		// A score below the best leaves the best as it was.
		int score = game.score;
		Frames(41, 0.05f);
		var end = ShellManager.Instance.GetComponentInChildren<DialogCarEnd>();
		Assert.Equal((score.ToString(), "100000"), (end.labelScore.text, end.labelBestScore.text));
		Assert.Equal(100000, AppManager.Instance.StoreManager.gameData.GameHighestScore);
	}
}
