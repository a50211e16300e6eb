using UnityEngine;

/// <summary>
/// Walks round BlackBoard.Desires.PatrolPoints, one AgentActionGoTo per point, for as long as it
/// runs; cut short, it goes on at the point it was heading for. WorldState Patrol is set meanwhile.
/// </summary>
public class GOAPActionPatrol : GOAPAction
{
	private int PointIndex;

	public GOAPActionPatrol(AgentHuman owner) : base(E_GOAPAction.Patrol, owner)
	{
	}

	public override void InitAction()
	{
		WorldEffects.SetWSProperty(E_PropKey.DoSpawnAction, false);
	}

	public override bool ValidateContextPreconditions(WorldState current, bool planning)
	{
		BlackBoard bb = Owner.BlackBoard;
		return bb.SpawnPointEnemy != null && bb.SpawnPointEnemy.InitState == SpawnPointEnemy.E_InitState.Patrol && bb.Desires.PatrolPoints.Count > 0;
	}

	public override void Activate()
	{
		Owner.WorldState.SetWSProperty(E_PropKey.Patrol, true);
		GoToPoint();
	}

	public override void Deactivate()
	{
		base.Deactivate();
		Owner.WorldState.SetWSProperty(E_PropKey.Patrol, false);
	}

	public override void Update()
	{
		if (IsAgentActionDone())
		{
			PointIndex++;
			GoToPoint();
		}
	}

	public override bool IsActionComplete()
	{
		return false;
	}

	private void GoToPoint()
	{
		PointIndex %= Owner.BlackBoard.Desires.PatrolPoints.Count;
		AgentActionGoTo action = AgentActionFactory.Create(AgentActionFactory.E_Type.Goto) as AgentActionGoTo;
		action.FinalPosition = Owner.BlackBoard.Desires.PatrolPoints[PointIndex].transform.position;
		action.Motion = E_MotionType.Walk;
		SendAction(action);
	}
}
