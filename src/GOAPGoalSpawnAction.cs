using UnityEngine;

/// <summary>
/// Does what the agent's spawn point sets it to do (SpawnPointEnemy.InitState): patrol, run or
/// walk its route, or go to its place and play the spawn point's animations there. WorldState
/// DoSpawnAction stays true until that is over; patrolling and playing never end by themselves, so
/// the goal comes back whenever nothing more relevant is left.
/// </summary>
public class GOAPGoalSpawnAction : GOAPGoal
{
	public GOAPGoalSpawnAction(AgentHuman owner) : base(E_GOAPGoals.SpawnAction, owner)
	{
	}

	public override void InitGoal()
	{
		GoalProps.SetWSProperty(E_PropKey.DoSpawnAction, false);
	}

	protected override float GetRelevancy()
	{
		SpawnPointEnemy spawn = Owner.BlackBoard.SpawnPointEnemy;
		if (spawn == null || !GetWSBool(E_PropKey.DoSpawnAction))
			return 0;
		// Whether the agent stands at its place is read afresh, since other goals move it away.
		Owner.WorldState.SetWSProperty(E_PropKey.AtTargetPos, Vector3.Distance(Owner.Position, GetSpawnTarget(spawn)) < 1.0f);
		return Owner.BlackBoard.GoapSetup.GoToRelevancy;
	}

	protected override float GetDelay()
	{
		return Owner.BlackBoard.GoapSetup.GoToDelay;
	}

	/// <summary>
	/// Where the agent plays its animations: the Goto position, else the spawn point itself.
	/// </summary>
	public static Vector3 GetSpawnTarget(SpawnPointEnemy spawn)
	{
		return spawn.InitState == SpawnPointEnemy.E_InitState.Goto ? spawn.GotoPosition : spawn.transform.position;
	}
}
