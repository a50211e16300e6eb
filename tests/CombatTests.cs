using UnityEngine;
using Xunit;

// Damage of a blow when it lands. The player's punch takes attack / 7 (attack 20 at level 1, no
// gloves): a quarter against a guard, and a disrupt punch breaks the guard for the full blow but
// is a quarter unguarded. An NPC's blow takes its table damage from the player; hat 4 shields one
// blow in 20 s, and in a mission up to main 3 a blow leaves the player at least 10.
public class CombatTests : SchoolTest
{
	static AgentHuman Spawn()
	{
		ComponentPlayer player = SchoolWith<ComponentEnemyBoy>(E_EnemyType.SportBoy);
		var npc = GameManager.Instance.SpawnEnemy(SpawnPoint(E_EnemyType.SportBoy, player.transform.position + new Vector3(0, 0, 5),
			new Vector3(0, 0, 1), 0)).GetComponent<AgentHuman>();
		Play(0.1f);
		return npc;
	}

	[Theory]
	[InlineData(false, false, 20f / 7)]
	[InlineData(true, false, 20f / 28)]
	[InlineData(true, true, 20f / 7)]
	[InlineData(false, true, 20f / 28)]
	public void PlayersPunch(bool guard, bool disrupt, float damage)
	{
		AgentHuman npc = Spawn();
		AgentHuman player = Player.Instance.Owner;
		float health = npc.BlackBoard.Health;
		npc.BlackBoard.IsDefense = guard;
		player.BlackBoard.Desires.BoxingType = disrupt ? E_BoxingType.Disrupt : E_BoxingType.Normal;
		npc.OnProjectileDone(player);
		Assert.Equal(health - damage, npc.BlackBoard.Health, 3);
		Assert.Equal(guard && disrupt ? 0 : 100, npc.BlackBoard.Defense);
	}

	[Fact]
	public void BlowsOnThePlayer()
	{
		AppManager.Instance.StoreManager.gameData.HatNum = 4;
		AgentHuman npc = Spawn();
		AgentHuman player = Player.Instance.Owner;
		player.OnProjectileDone(npc);
		Assert.Equal(100, player.BlackBoard.Health);
		player.OnProjectileDone(npc);
		Assert.Equal(95, player.BlackBoard.Health);

		AppManager.Instance.ModeManager.ModeType = E_GameMode.Attack;
		AppManager.Instance.ModeManager.MainNum = 3;
		player.BlackBoard.Health = 12;
		player.OnProjectileDone(npc);
		Assert.Equal(10, player.BlackBoard.Health);
		Assert.Equal(10, AppManager.Instance.StoreManager.playerBaseData.Heath);
	}
}
