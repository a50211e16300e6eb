using UnityEngine;
using Xunit;

// A jock and a policeman spawn in the school. The player's punches hurt the jock, who hits
// back; each hit raises the crime level, and the policeman, alarmed, comes after the player. The
// jock falls, costs respect with the jocks and goes back to the pool.
public class EnemyTests : SchoolTest
{
	[Fact]
	public void PlayerFightsAJockAndThePoliceComes()
	{
		GameData data = Saved(22, 130);
		int respect = data.RepuNum[(int)E_GroupType.Jocks];
		StartGame();
		ComponentPlayer player = LoadSchool();
		EnemyPrefab<ComponentEnemyBoy>(E_EnemyType.SportBoy);
		EnemyPrefab<ComponentEnemyPolice>(E_EnemyType.Police);
		Play(1);
		Vector3 at = player.transform.position;
		var jock = GameManager.Instance.SpawnEnemy(SpawnPoint(E_EnemyType.SportBoy, at + new Vector3(1.2f, 0, 0), new Vector3(-1, 0, 0), 10)).GetComponent<AgentHuman>();
		var police = GameManager.Instance.SpawnEnemy(SpawnPoint(E_EnemyType.Police, at + new Vector3(0, 0, 20), new Vector3(0, 0, -1), 10)).GetComponent<AgentHuman>();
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

	// A jock that sees the player runs up within a fist's reach of him and lands its blow on a player
	// who stands still.
	[Fact]
	public void HostileJockHitsAStillPlayer()
	{
		ComponentPlayer player = SchoolWith<ComponentEnemyBoy>(E_EnemyType.SportBoy);
		GameManager.Instance.SpawnEnemy(SpawnPoint(E_EnemyType.SportBoy, player.transform.position + new Vector3(6, 0, 0), new Vector3(-1, 0, 0), 10));
		Play(4);
		Assert.True(player.Owner.BlackBoard.Health < 100);
	}

	// A policeman alarmed at crime level 3 that took the ranged attack, already within its range but
	// facing away, turns to a still player and hits him with a throw.
	[Fact]
	public void RangedPoliceWithinRangeTurnsAndHitsAStillPlayer()
	{
		ComponentPlayer player = SchoolWith<ComponentEnemyPolice>(E_EnemyType.Police);
		Prefab<ProjectileThrowAI>("Projectile/" + E_ProjectileType.ThrowAI);
		var police = GameManager.Instance.SpawnEnemy(SpawnPoint(E_EnemyType.Police, player.transform.position + new Vector3(5, 0, 0), new Vector3(1, 0, 1), 0)).GetComponent<AgentHuman>();
		AppManager.Instance.CrimeManager.HandlerCrime(E_EnemyType.RichGirl);
		Play(0.1f);
		police.BlackBoard.AttackType = E_AIAttackType.Remote;
		Play(5);
		Assert.True(police.IsHumanFoward(player.transform.position, SensorEyesAI.LookAngle));
		Assert.True(player.Owner.BlackBoard.Health < 100);
	}

	// A policeman after the player marks which of the points around him see the player: the one on
	// the player's side of a wall does, the one behind it does not.
	[Fact]
	public void PoliceMarksThePointsThatSeeThePlayer()
	{
		ComponentPlayer player = SchoolWith<ComponentEnemyPolice>(E_EnemyType.Police);
		Vector3 at = player.transform.position;
		player.Owner.TransformTarget.localPosition = Vector3.up;
		var wall = new GameObject("Wall").AddComponent<BoxCollider>();
		wall.size = new Vector3(0.5f, 4, 20);
		wall.transform.position = at + new Vector3(8, 1, 0);
		var police = GameManager.Instance.SpawnEnemy(SpawnPoint(E_EnemyType.Police, at + new Vector3(6, 0, 0), Vector3.right, 0)).GetComponent<AgentHuman>();
		police.AddFactToMemory(E_EventTypes.EnemyInjuredMe, player.Owner, 5, 0);
		Play(0.5f);
		Assert.False(police.BlackBoard.AiRecon.Positions[0].SeeEnemy);
		Assert.True(police.BlackBoard.AiRecon.Positions[4].SeeEnemy);
	}

	// A throw that starts while a stop of the aim waits cancels that stop; the aim still stops after
	// the next stop.
	[Fact]
	public void ThrowAimStopsAfterAThrowCutAStopShort()
	{
		ComponentPlayer player = SchoolWith<ComponentEnemyPolice>(E_EnemyType.Police);
		var police = GameManager.Instance.SpawnEnemy(SpawnPoint(E_EnemyType.Police, player.transform.position + new Vector3(0, 0, 10), Vector3.forward, 0)).GetComponent<AgentHuman>();
		var sage = police.GetComponent<SageLibrary_GameController>();
		police.WeaponsComponent.SwitchWeapons(E_WeaponType.ThrowAI);
		sage.StopAimAttack();
		Play(0.1f);
		sage.TriggerAttack();
		Play(1);
		Assert.True(sage.Is_UseObjSM_Active());
		sage.StopAimAttack();
		Play(1);
		Assert.False(sage.Is_UseObjSM_Active());
	}

	// A jock back in the pool after a Run spawn point's way, sent out again at a Patrol spawn point,
	// leaves the Run point's way as it was.
	[Fact]
	public void PooledJockKeepsTheRunPointsWay()
	{
		ComponentPlayer player = SchoolWith<ComponentEnemyBoy>(E_EnemyType.SportBoy);
		Vector3 at = player.transform.position + new Vector3(0, 0, 20);
		SpawnPointEnemy run = SpawnPoint(E_EnemyType.SportBoy, at, Vector3.forward, 0), patrol = SpawnPoint(E_EnemyType.SportBoy, at, Vector3.forward, 0);
		run.InitState = SpawnPointEnemy.E_InitState.Run;
		patrol.InitState = SpawnPointEnemy.E_InitState.Patrol;
		for (int i = 0; i < 2; i++)
		{
			run.PatrolPoints.Add(Obj("Run" + i));
			patrol.PatrolPoints.Add(Obj("Patrol" + i));
		}
		GameObject jock = GameManager.Instance.SpawnEnemy(run);
		Play(0.5f);
		Mission.Instance.ReturnAgent(jock);
		Assert.Same(jock, GameManager.Instance.SpawnEnemy(patrol));
		Assert.Equal(new[] { "Run0", "Run1" }, run.PatrolPoints.ConvertAll(p => p.name));
	}

	// A world state prop made for a float value carries its key, whether the pool had one to reuse
	// or not.
	[Fact]
	public void FloatPropsCarryTheirKey()
	{
		for (int i = 0; i < 1000; i++)
			Assert.Equal(E_PropKey.TargetNode, WorldStatePropFactory.Create(E_PropKey.TargetNode, 1f).PropKey);
	}

	// The goal an NPC's planner picks from what it sees and knows: one that sees the player attacks,
	// one hurt by an unseen player chases, a frightened one runs, a greeted one answers, and one that
	// has noticed nothing does what its spawn point says.
	[Theory]
	[InlineData(10, 1, E_EventTypes.None, 0, E_GOAPGoals.KillTarget)]
	[InlineData(0, -1, E_EventTypes.EnemyInjuredMe, 0, E_GOAPGoals.Chase)]
	[InlineData(0, 1, E_EventTypes.EnemyInjuredMe, 100, E_GOAPGoals.RunAway)]
	[InlineData(0, 1, E_EventTypes.SayHelloToMe, 0, E_GOAPGoals.CheckEvent)]
	[InlineData(0, -1, E_EventTypes.None, 0, E_GOAPGoals.SpawnAction)]
	public void PlannerPicksTheGoal(float sight, int facing, E_EventTypes fact, float fear, E_GOAPGoals goal)
	{
		Saved(2);
		StartGame();
		ComponentPlayer player = LoadSchool();
		EnemyPrefab<ComponentEnemyBoy>(E_EnemyType.SportBoy);
		Play(0.5f);
		var npc = GameManager.Instance.SpawnEnemy(SpawnPoint(E_EnemyType.SportBoy, player.transform.position + new Vector3(2, 0, 0),
			new Vector3(-facing, 0, 0), sight)).GetComponent<AgentHuman>();
		npc.BlackBoard.Fear = fear;
		if (fact != E_EventTypes.None) npc.AddFactToMemory(fact, player.Owner, 5, 0);
		Play(0.1f);
		Assert.Equal(goal, npc.GetCurrentGoalsType());
	}
}
