/// <summary>
/// Runs (AgentActionGoTo) to an escape point away from the danger (BlackBoard.GetEscapePoint).
/// </summary>
public class GOAPActionRunAway : GOAPAction
{
	public GOAPActionRunAway(AgentHuman owner) : base(E_GOAPAction.RunAway, owner)
	{
	}

	public override void InitAction()
	{
		WorldEffects.SetWSProperty(E_PropKey.Run, true);
	}

	public override void Activate()
	{
		AgentActionGoTo action = AgentActionFactory.Create(AgentActionFactory.E_Type.Goto) as AgentActionGoTo;
		action.FinalPosition = Owner.BlackBoard.GetEscapePoint();
		action.Motion = E_MotionType.Run;
		SendAction(action);
	}
}
