/// <summary>
/// Jumps (AgentActionJump) and is done when the jump state lets the action go.
/// </summary>
public class GOAPActionJump : GOAPAction
{
	public GOAPActionJump(AgentHuman owner) : base(E_GOAPAction.Jump, owner)
	{
	}

	public override void InitAction()
	{
		WorldPreconditions.SetWSProperty(E_PropKey.Jump, true);
		WorldEffects.SetWSProperty(E_PropKey.Jump, false);
	}

	public override void Activate()
	{
		SendAction(AgentActionFactory.Create(AgentActionFactory.E_Type.Jump));
	}
}
