/// <summary>
/// The player kisses BlackBoard.Desires.MeleeTarget (AgentActionKiss).
/// </summary>
public class GOAPActionKiss : GOAPAction
{
	public GOAPActionKiss(AgentHuman owner) : base(E_GOAPAction.Kiss, owner)
	{
	}

	/// <summary>
	/// The precondition Kiss true and the effect Kiss false let the planner meet the kiss goal's
	/// props (Kiss false) in this one step.
	/// </summary>
	public override void InitAction()
	{
		WorldPreconditions.SetWSProperty(E_PropKey.Kiss, true);
		WorldEffects.SetWSProperty(E_PropKey.Kiss, false);
	}

	public override bool ValidateContextPreconditions(WorldState current, bool planning)
	{
		// Without a melee target, BuildPlan leaves this action out.
		return Owner.BlackBoard.Desires.MeleeTarget != null;
	}

	public override void Activate()
	{
		SendAction(AgentActionFactory.Create(AgentActionFactory.E_Type.Kiss));
	}
}
