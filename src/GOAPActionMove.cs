/// <summary>
/// The player moves along the stick (AgentActionMove) until ComponentPlayer sets AtTargetPos on
/// letting it go, and then stands (AgentActionIdle). Cut short by another goal, the move just
/// ends, so a jump keeps the speed.
/// </summary>
public class GOAPActionMove : GOAPAction
{
	public GOAPActionMove(AgentHuman owner) : base(E_GOAPAction.Move, owner)
	{
	}

	public override void InitAction()
	{
		WorldEffects.SetWSProperty(E_PropKey.AtTargetPos, true);
	}

	public override void Activate()
	{
		SendAction(AgentActionFactory.Create(AgentActionFactory.E_Type.Move));
	}

	public override bool IsActionComplete()
	{
		return Owner.WorldState.GetWSProperty(E_PropKey.AtTargetPos).GetBool() || IsAgentActionDone();
	}

	public override void Deactivate()
	{
		if (m_Action != null && m_Action.IsActive())
			m_Action.SetSuccess();
		base.Deactivate();
		if (Owner.WorldState.GetWSProperty(E_PropKey.AtTargetPos).GetBool())
			SendAction(AgentActionFactory.Create(AgentActionFactory.E_Type.Idle));
	}
}
