using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The basketball class, swipes thrown at the basket and scored. The engine stand-in does not fly the
// ball, so a basket is delivered as the engine would: the ball's collider entering the rim's two triggers.
public class BasketballTests : SchoolTest
{
	readonly ModeManager mode;
	UIPlaying ui;
	BasketTrigger[] rim;

	public BasketballTests()
	{
		mode = AppManager.Instance.ModeManager;
		mode.MainNum = mode.SideNum = -1;
		mode.ClassNum = 3;
	}

	// The school with the player, and the class's basket with its ball and throw positions, as
	// GameComponentCreateObj places it.
	void Court()
	{
		Saved(22);
		StartGame();
		ComponentPlayer player = LoadSchool();
		var anim = player.GetComponentInChildren<Animation>();
		foreach (var f in typeof(AnimName).GetFields().Where(f => f.FieldType == typeof(string)))
			anim.AddClip(new AnimationClip { length = 1f }, (string)f.GetValue(null));
		ui = MonoInstance<UIPlaying>.Instance;
		Wire(ui, "basketLabel:2");
		Play(1);

		Obj("GameTuning").AddComponent<GameTuning>().playerTuning = new GameTuning.PlayerTuning
			{ nearMinForce = 300, nearMaxForce = 400, midMinForce = 400, midMaxForce = 500, farMinForce = 500, farMaxForce = 600, swipeSpeedFactor = 1, swipeDistanceFactor = 1 };
		var ball = Prefab<BasketBall>("Mode/Basketball/Objs/Ball");
		ball.gameObject.AddComponent<BoxCollider>();
		ball.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		var basket = Obj("Basket", null, false);
		basket.AddComponent<BasketBallCache>().MaxCount = 3;
		var manager = basket.AddComponent<BasketBallManager>();
		basket.AddComponent<BasketPlayerControl>().common = new BasketPlayerControl.PlayerTuning { minSwipeDistance = 0.1f, maxSwipeDistance = 0.5f, maxSwipeTime = 0.5f };
		basket.AddComponent<BasketBallInput>();
		for (int i = 0; i < 15; i++) Child(basket, "v" + i).transform.localPosition = new Vector3(i - 7, 0, 5);
		rim = new[] { Child<BasketTrigger>(basket, "Rim0"), Child<BasketTrigger>(basket, "Rim1") };
		rim[1].id = 1;
		manager.BasketballData = Obj("Basketball").AddComponent<BasketballData>();
		basket.SetActive(true);
		Frames(1);
	}

	// A swipe up the screen by the given pixels; the throw leaves the hand 0.8 s after the release.
	static void Swipe(float up, int frames = 20)
	{
		Input.PressMouse(0, new Vector3(640, 100, 0));
		Frames(1);
		Input.mousePosition = new Vector3(640, 100 + up, 0);
		Frames(1);
		Input.ReleaseMouse(0);
		Frames(frames);
	}

	// The ball in the air enters one of the rim's triggers (0 above the ring, 1 below it).
	void Pass(int trigger)
	{
		Collider ball = Enumerable.Range(0, 3).Select(i => GameObject.Find("Ball(Clone)" + i)).First(b => !b.GetComponent<Rigidbody>().isKinematic).GetComponent<Collider>();
		rim[trigger].SendMessage("OnTriggerEnter", ball);
	}

	[Fact]
	public void TimedClassScoresTheBallsSunk()
	{
		Court();
		// Tier 0: five balls in 60 seconds.
		Assert.Equal("Shoot 5 balls", ui.aimBlackBoard.labelInfo[0].text);
		Assert.True(ShellManager.Instance.TutorialMenu.hand[5].activeSelf);
		for (int n = 0; n < 5; n++)
		{
			Swipe(200);
			Pass(0);
			Pass(1);
		}
		Frames(1);
		Assert.False(ShellManager.Instance.TutorialMenu.hand[5].activeSelf);
		Assert.Equal("Ball: 5", ui.basketLabel[1].text);
		Assert.Equal("Time: 48.90", ui.basketLabel[0].text);
		Frames(510);
		Assert.Equal("Time: 0.00", ui.basketLabel[0].text);
		Assert.True(mode.GameIsOver);
		Assert.True(mode.ClassDone);
		Assert.Equal(1f, mode.BasketRatio);
		Assert.Null(GameObject.Find("Ball(Clone)0"));
	}

	// A ball comes back 5 s after its throw: a swipe while all three are in the air throws nothing, and
	// throws go on once one is back.
	[Fact]
	public void ASwipeWithEveryBallInTheAirThrowsNothing()
	{
		Court();
		var control = GameObject.Find("Basket").GetComponent<BasketPlayerControl>();
		TextWriter console = Console.Error;
		var log = new StringWriter();
		Console.SetError(log);
		try
		{
			for (int n = 0; n < 4; n++) Swipe(200, 15);
		}
		finally
		{
			Console.SetError(console);
		}
		Assert.DoesNotContain("Exception", log.ToString());
		Assert.Equal(3, control.ThrowNum);
		Frames(10);
		Swipe(200);
		Assert.Equal(4, control.ThrowNum);
	}

	[Fact]
	public void CountedClassRefundsAChancePerBasket()
	{
		AppManager.Instance.StoreManager.gameData.ClassNum[3] = 1;
		Court();
		// Tier 1: 1000 points with five chances; a basket scores 100 and gives its chance back.
		Assert.Equal("Win 1000 scores", ui.aimBlackBoard.labelInfo[0].text);
		Swipe(50);
		Assert.Equal("Chance: 5", ui.basketLabel[0].text);

		Swipe(200);
		Pass(0);
		Pass(1);
		Frames(1);
		Assert.Equal(("Chance: 5", "Score: 100"), (ui.basketLabel[0].text, ui.basketLabel[1].text));

		// Only a ball through the ring from above within 0.3 s scores.
		Swipe(200);
		Pass(1);
		Swipe(200);
		Pass(0);
		Frames(1, 0.5f);
		Pass(1);
		Frames(1);
		Assert.Equal(("Chance: 3", "Score: 100"), (ui.basketLabel[0].text, ui.basketLabel[1].text));

		for (int n = 0; n < 3; n++) Swipe(200);
		Assert.Equal("Chance: 0", ui.basketLabel[0].text);
		Assert.False(mode.GameIsOver);
		Frames(30);
		Assert.True(mode.GameIsOver);
		Assert.False(mode.ClassDone);
		Assert.Equal(1 / 6f, mode.BasketRatio, 3);
	}
}
