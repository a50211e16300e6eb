using UnityEngine;
using Xunit;

// The fight tutorial, main mission 0-1. At its marker the check button starts it: the
// bully picks on the nerd, the talk is clicked through, the bully's first blow holds time and
// points at dodge, then at disrupt; the bully falls, the closing talk runs and the mission is done,
// which moves the saved story on to 3.
public class TutorialTests : SchoolTest
{
	[Fact]
	public void FightTutorialRunsThroughToTheStory()
	{
		GameData data = Saved(1, 100);
		Marker("Main/Main2", E_GameMode.Tutorial, 18.9f);
		var places = Prefab<NpcData>("Mode/NpcData/NpcData1");
		places.NpcPos = Children(places.gameObject, "Npc", 5);
		// The player's place, the nerd's, the bully's (facing the player), and the closing talk's two.
		float[] x = { 0, 2.5f, 1.2f, 0, 1.5f };
		for (int i = 0; i < 5; i++)
		{
			places.NpcPos[i].transform.position = new Vector3(x[i], 0, i == 1 ? 1 : 0);
			places.NpcPos[i].transform.rotation = Quaternion.LookRotation(new Vector3(i == 2 || i == 4 ? -1 : 1, 0, 0));
		}
		StartGame();
		ComponentPlayer player = LoadSchool();
		EnemyPrefab<ComponentEnemyBoy>(E_EnemyType.SmartBoy);
		EnemyPrefab<ComponentEnemyBoy>(E_EnemyType.BullyBoy);
		Play(1);

		var ui = MonoInstance<UIPlaying>.Instance;
		UICamera.currentTouch.pos = new Vector2(Screen.width / 2 - 200, Screen.height / 2);
		ui.Joystick.gameObject.SendMessage("OnPress", true);
		Play(1.5f);
		ui.Joystick.gameObject.SendMessage("OnPress", false);
		ui.ButtonCheck();
		Play(1);
		Assert.Equal(E_GameMode.Tutorial, AppManager.Instance.ModeManager.ModeType);
		Assert.Equal(2, AppManager.Instance.ModeManager.MainNum);

		TutorialMenu hands = ShellManager.Instance.TutorialMenu;
		GameObject talk = ShellManager.Instance.TalkMenu.bg;
		AgentHuman bully = Mission.Instance.GetActiveAgents()[2].GetComponent<AgentHuman>();
		for (int i = 0; i < 20 && bully.BlackBoard.Health != 16; i++)
			talk.SendMessage("OnClick");
		for (int i = 0; i < 100 && !hands.hand[3].active; i++)
			Play(0.1f);
		Assert.True(Time.timeScale < 1);
		ui.ButtonDodge();
		Assert.Equal(1, Time.timeScale);
		Assert.True(hands.hand[4].active);
		Play(1);
		ui.ButtonDisrupt();
		Assert.False(hands.hand[4].active);
		for (int i = 0; i < 10 && bully.IsAlive; i++)
		{
			ui.ButtonBoxing();
			Play(0.7f);
		}
		Assert.False(bully.IsAlive);
		Play(4);
		for (int i = 0; i < 20 && AppManager.Instance.ModeManager.ModeType == E_GameMode.Tutorial; i++)
		{
			talk.SendMessage("OnClick");
			Play(0.1f);
		}
		Play(1);
		Assert.Equal(E_GameMode.Normal, AppManager.Instance.ModeManager.ModeType);
		Assert.Equal(3, data.MainNum);
	}

	// The first run: on a new save the school's TutorialManager walls the way and brings the
	// counselor; once the HUD is up his talk opens, then the player walks to the classroom mark, drags
	// the view round, walks to the dorm mark, drags the view to the dorm and clicks the HP and
	// violence-point overlay twice, which ends the tutorial for good.
	[Fact]
	public void FirstRunTutorialRunsToItsEnd()
	{
		StartGame();
		LoadSchool();
		// The school's portals up to the dorm's, Portal2, which lies west of the dorm mark.
		GameManager gm = GameManager.Instance;
		gm.Portal = new[] { gm.Portal[0], Child<InteractionEnterScene>(gm.gameObject, "Portal1"), Child<InteractionEnterScene>(gm.gameObject, "Portal2") };
		gm.Portal[2].transform.position = new Vector3(-60, 0, 5);
		EnemyPrefab<ComponentEnemyBoy>(E_EnemyType.Teacher);
		var tutorial = Obj("TutorialManager", null, false).AddComponent<TutorialManager>();
		tutorial.NpcPos = Children(tutorial.gameObject, "Npc", 1);
		tutorial.NpcPos[0].transform.position = new Vector3(-45, 0, 16);
		tutorial.ClassroomPos = Obj("Classroom", tutorial, false);
		tutorial.ClassroomPos.transform.position = new Vector3(-49.14f, 0, 18);
		tutorial.ClassroomPos.AddComponent<TutorialPoint>();
		tutorial.ClassroomPos.AddComponent<BoxCollider>().isTrigger = true;
		tutorial.DormPos = Obj("Dorm", tutorial, false);
		tutorial.DormPos.transform.position = new Vector3(-48.4f, 0, 12.8f);
		tutorial.DormPos.AddComponent<TutorialPoint>();
		tutorial.DormPos.AddComponent<BoxCollider>().isTrigger = true;
		tutorial.gameObject.SetActive(true);
		Play(2);

		var ui = MonoInstance<UIPlaying>.Instance;
		for (int i = 0; i < 20 && !ui.Joystick.gameObject.active; i++)
			ShellManager.Instance.TalkMenu.bg.SendMessage("OnClick");
		// The stick held one way until the mark is reached, then the view dragged round.
		void WalkToTheMarkAndTurn(Vector2 stick)
		{
			E_TutorialStep step = tutorial.Step;
			UICamera.currentTouch.pos = new Vector2(Screen.width / 2 + stick.x, Screen.height / 2 + stick.y);
			ui.Joystick.gameObject.SendMessage("OnPress", true);
			for (int i = 0; i < 60 && tutorial.Step == step; i++)
				Play(0.1f);
			for (int i = 0; i < 10; i++)
			{
				ui.View.SendMessage("OnDrag", new Vector2(40, 0));
				Play(1 / 30f);
			}
			Play(1.5f);
		}
		WalkToTheMarkAndTurn(new Vector2(-200, 0));
		// On to the dorm mark ahead, then the view turns to the dorm's portal.
		Assert.Equal(E_TutorialStep.ShowDormPoint, tutorial.Step);
		WalkToTheMarkAndTurn(new Vector2(0, 200));
		Assert.Equal(E_TutorialStep.ShowHp, tutorial.Step);
		Assert.True(AppManager.Instance.GuideFlag[4] && AppManager.Instance.GuideFlag[5]);
		ShellManager.Instance.TutorialMenu.black.SendMessage("OnClick");
		ShellManager.Instance.TutorialMenu.black.SendMessage("OnClick");
		Restart();
		Assert.True(AppManager.Instance.StoreManager.gameData.IsTutorial);
		Assert.Equal(1, AppManager.Instance.StoreManager.gameData.MainNum);
	}
}
