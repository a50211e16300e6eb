using UnityEngine;
using Xunit;

// Job 13: a mission mode built from its level data. The fight club's layout (the player's place and a
// numbered enemy marker of wave 0) is built into its data; at the side-mission marker the check
// button enters the mode, the wave spawns, and when its last enemy falls the mode ends back in
// free play.
public class ModeTests : SchoolTest
{
	[Fact]
	public void FightClubFromLevelDataRunsToItsEnd()
	{
		Saved(22, 400);
		Marker("Side1/1", E_GameMode.FightClub, 12.9f);
		StartGame();
		ComponentPlayer player = LoadSchool();
		EnemyPrefab<ComponentEnemyBoy>(E_EnemyType.SportBoy);

		var build = new GameObject("FightClub0").AddComponent<BuildFightClubData>();
		build.dataName = "FightClubData0";
		build.GroupId = new[] { 0 };
		Child(build.gameObject, "Player").transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
		var enemy = Child<SpawnPointEnemy>(build.gameObject, "0");
		enemy.EnemyType = E_EnemyType.SportBoy;
		enemy.transform.position = new Vector3(1.2f, 0, 0);
		enemy.transform.rotation = Quaternion.LookRotation(new Vector3(-1, 0, 0));
		build.BuildFlag = true;
		Play(1);
		SaveAsPrefab<FightClubData>("Mode/FightClub/Data/FightClubData0");

		// The stick to the right walks the player (facing +x) onto the marker.
		var ui = MonoInstance<UIPlaying>.Instance;
		UICamera.currentTouch.pos = new Vector2(Screen.width / 2 + 200, Screen.height / 2);
		ui.Joystick.gameObject.SendMessage("OnPress", true);
		Play(1.5f);
		ui.Joystick.gameObject.SendMessage("OnPress", false);
		Assert.Equal(E_CheckType.Start, player.CheckType);
		Assert.Equal("[26FF40]SIDE MISSION[-]", ui.missionInfo.labelType.text);

		ui.ButtonCheck();
		Play(1);
		Assert.Equal(E_GameMode.FightClub, AppManager.Instance.ModeManager.ModeType);
		Assert.IsType<ModeFightClub>(GameManager.Instance.GameComponentMode.CurrentModeState);
		AgentHuman rival = Mission.Instance.GetActiveAgents()[1].GetComponent<AgentHuman>();
		Assert.Equal(E_EnemyType.SportBoy, rival.BlackBoard.EnemyType);
		Assert.Equal(1.2f, Vector3.Distance(rival.Position, player.transform.position), 1);

		for (int i = 0; i < 4 && rival.IsAlive; i++)
		{
			ui.ButtonBoxing();
			Play(0.7f);
		}
		Play(1);
		Assert.Equal(E_GameMode.Normal, AppManager.Instance.ModeManager.ModeType);
		Assert.IsType<ModeNormal>(GameManager.Instance.GameComponentMode.CurrentModeState);
		Assert.False(rival.gameObject.activeSelf);
	}
}
