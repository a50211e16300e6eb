/// <summary>
/// Stops (AgentActionIdle) and turns to BlackBoard.DangerousEnemy until facing it.
/// </summary>
public class GOAPActionLookAtTarget : GOAPAction
{
	public GOAPActionLookAtTarget(AgentHuman owner) : base(E_GOAPAction.LookatTarget, owner)
	{
	}

	public override void InitAction()
	{
		// There is no precondition, so the planner can start this action from any state.
		WorldEffects.SetWSProperty(E_PropKey.LookingAtTarget, true);
	}

	public override bool ValidateContextPreconditions(WorldState current, bool planning)
	{
		// Planning and each UpdateGoal step share this check, so a dead or missing enemy also ends
		// a running plan.
		return ValidateAction();
	}

	public override void Activate()
	{
		SendAction(AgentActionFactory.Create(AgentActionFactory.E_Type.Idle));
	}

	public override void Update()
	{
		LookAt(Owner.BlackBoard.DangerousEnemy.Position);
	}

	public override bool IsActionComplete()
	{
		// UpdateGoal calls ValidateAction first, so DangerousEnemy is not null here or in Update.
		return Owner.IsHumanFoward(Owner.BlackBoard.DangerousEnemy.Position, SensorEyesAI.LookAngle);
	}

	public override bool ValidateAction()
	{
		return Owner.BlackBoard.DangerousEnemy != null && Owner.BlackBoard.DangerousEnemy.IsAlive;
	}
}
