/// <summary>
/// Runs BlackBoard.Desires.PatrolPoints from first to last, one AgentActionRun per point; cut
/// short, it goes on at the point it was heading for. WorldState Run is set meanwhile, which keeps
/// ComponentEnemy from taking the agent back.
/// </summary>
public class GOAPActionRun : GOAPAction
{
	private int PointIndex;

	public GOAPActionRun(AgentHuman owner) : base(E_GOAPAction.Run, owner)
	{
	}

	public override void InitAction()
	{
		WorldEffects.SetWSProperty(E_PropKey.DoSpawnAction, false);
	}

	public override bool ValidateContextPreconditions(WorldState current, bool planning)
	{
		BlackBoard bb = Owner.BlackBoard;
		return bb.SpawnPointEnemy != null && bb.SpawnPointEnemy.InitState == SpawnPointEnemy.E_InitState.Run && bb.Desires.PatrolPoints.Count > 0;
	}

	public override void Activate()
	{
		Owner.WorldState.SetWSProperty(E_PropKey.Run, true);
		if (PointIndex >= Owner.BlackBoard.Desires.PatrolPoints.Count)
			PointIndex = 0;
		RunToPoint();
	}

	public override void Deactivate()
	{
		base.Deactivate();
		Owner.WorldState.SetWSProperty(E_PropKey.Run, false);
	}

	public override void Update()
	{
		if (IsAgentActionDone())
		{
			PointIndex++;
			if (PointIndex < Owner.BlackBoard.Desires.PatrolPoints.Count)
				RunToPoint();
		}
	}

	public override bool IsActionComplete()
	{
		return PointIndex >= Owner.BlackBoard.Desires.PatrolPoints.Count;
	}

	private void RunToPoint()
	{
		AgentActionRun action = AgentActionFactory.Create(AgentActionFactory.E_Type.Run) as AgentActionRun;
		action.FinalPosition = Owner.BlackBoard.Desires.PatrolPoints[PointIndex].transform.position;
		SendAction(action);
	}
}
