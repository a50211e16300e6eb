/// <summary>
/// Guards (AgentActionDefense) until the guard is broken or another goal takes over.
/// </summary>
public class GOAPActionDefense : GOAPAction
{
	public GOAPActionDefense(AgentHuman owner) : base(E_GOAPAction.Defense, owner)
	{
	}

	public override void InitAction()
	{
		WorldEffects.SetWSProperty(E_PropKey.InDefense, true);
	}

	public override void Activate()
	{
		SendAction(AgentActionFactory.Create(AgentActionFactory.E_Type.Defense));
	}
}
