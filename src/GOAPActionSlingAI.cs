/// <summary>
/// Sling mode: walks BlackBoard.Desires.PatrolPoints from point SlingGenNum in the direction
/// SlingRdDir, one AgentActionGoTo per point, and sets IsSlingNpcIdle at the end of the route so
/// GameComponentCreateAI takes the agent back. A hit makes it run (AgentHuman sets Action.Motion),
/// and it keeps running to the end. WorldState SlingAI is set meanwhile.
/// </summary>
public class GOAPActionSlingAI : GOAPAction
{
	public AgentActionGoTo Action;
	private E_MotionType Motion;

	public GOAPActionSlingAI(AgentHuman owner) : base(E_GOAPAction.SlingAI, owner)
	{
	}

	public override void InitAction()
	{
		WorldEffects.SetWSProperty(E_PropKey.DoSpawnAction, false);
	}

	public override bool ValidateContextPreconditions(WorldState current, bool planning)
	{
		BlackBoard bb = Owner.BlackBoard;
		return bb.SpawnPointEnemy != null && bb.SpawnPointEnemy.InitState == SpawnPointEnemy.E_InitState.Sling && bb.Desires.PatrolPoints.Count > 0;
	}

	public override void Activate()
	{
		Owner.WorldState.SetWSProperty(E_PropKey.SlingAI, true);
		Motion = E_MotionType.Walk;
		GoToPoint();
	}

	public override void Deactivate()
	{
		base.Deactivate();
		Action = null;
		Owner.WorldState.SetWSProperty(E_PropKey.SlingAI, false);
	}

	public override void Update()
	{
		if (Action != null)
			Motion = Action.Motion;
		if (IsAgentActionDone())
		{
			Action = null;
			BlackBoard bb = Owner.BlackBoard;
			bb.SlingGenNum += bb.SlingRdDir;
			if (bb.SlingGenNum < 0 || bb.SlingGenNum >= bb.Desires.PatrolPoints.Count)
				bb.IsSlingNpcIdle = true;
			else
				GoToPoint();
		}
	}

	public override bool IsActionComplete()
	{
		return Owner.BlackBoard.IsSlingNpcIdle;
	}

	private void GoToPoint()
	{
		BlackBoard bb = Owner.BlackBoard;
		AgentActionGoTo action = AgentActionFactory.Create(AgentActionFactory.E_Type.Goto) as AgentActionGoTo;
		action.FinalPosition = bb.Desires.PatrolPoints[bb.SlingGenNum].transform.position;
		action.Motion = Motion;
		SendAction(action);
		Action = m_Action as AgentActionGoTo;
	}
}
