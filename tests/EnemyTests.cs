using UnityEngine;
using Xunit;

// Job 12: a jock and a policeman spawn in the school. The player's punches hurt the jock, who hits
// back; each hit raises the crime level, and the policeman, alarmed, comes after the player. The
// jock falls, costs respect with the jocks and goes back to the pool.
public class EnemyTests : SchoolTest
{
	[Fact]
	public void PlayerFightsAJockAndThePoliceComes()
	{
		GameData data = AppManager.Instance.StoreManager.gameData;
		data.IsTutorial = true;
		data.MainNum = 22;
		data.StrengthNum = 130;
		AppManager.Instance.StoreManager.Save();
		int respect = data.RepuNum[(int)E_GroupType.Jocks];
		StartGame();
		ComponentPlayer player = LoadSchool();
		EnemyPrefab<ComponentEnemyBoy>(E_EnemyType.SportBoy);
		EnemyPrefab<ComponentEnemyPolice>(E_EnemyType.Police);
		Play(1);
		Vector3 at = player.transform.position;
		var jock = GameManager.Instance.SpawnEnemy(SpawnPoint(E_EnemyType.SportBoy, at + new Vector3(1.2f, 0, 0), new Vector3(-1, 0, 0))).GetComponent<AgentHuman>();
		var police = GameManager.Instance.SpawnEnemy(SpawnPoint(E_EnemyType.Police, at + new Vector3(0, 0, 20), new Vector3(0, 0, -1))).GetComponent<AgentHuman>();
		Play(1);

		var ui = MonoInstance<UIPlaying>.Instance;
		float health = jock.BlackBoard.Health;
		for (int i = 0; i < 4 && jock.BlackBoard.Health == health; i++)
		{
			ui.ButtonBoxing();
			Play(0.7f);
		}
		Assert.Equal(health - 150f / 7, jock.BlackBoard.Health, 2);
		Assert.Equal(1, AppManager.Instance.CrimeManager.CrimeNum);
		Play(1);
		Assert.Same(player.Owner, police.BlackBoard.DangerousEnemy);
		Assert.Equal(E_GOAPGoals.Chase, police.GetCurrentGoalsType());

		for (int i = 0; i < 10 && jock.IsAlive; i++)
		{
			ui.ButtonBoxing();
			Play(0.7f);
		}
		Assert.False(jock.IsAlive);
		Assert.True(player.Owner.BlackBoard.Health < 100);
		Assert.True(Vector3.Distance(police.Position, at) < 15);
		Assert.True(data.RepuNum[(int)E_GroupType.Jocks] < respect);
		Play(2);
		Assert.False(jock.gameObject.activeSelf);
	}
}
