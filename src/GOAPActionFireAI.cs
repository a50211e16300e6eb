/// <summary>
/// Attacks BlackBoard.DangerousEnemy with the agent's weapon (AgentActionFireAI). It is the melee
/// attack of agents that also throw (GOAPActionThrowAI), and every attack of those that do not.
/// </summary>
public class GOAPActionFireAI : GOAPAction
{
	public GOAPActionFireAI(AgentHuman owner) : this(E_GOAPAction.FireAI, owner)
	{
	}

	protected GOAPActionFireAI(E_GOAPAction type, AgentHuman owner) : base(type, owner)
	{
	}

	public override void InitAction()
	{
		WorldPreconditions.SetWSProperty(E_PropKey.SeeEnemy, true);
		WorldPreconditions.SetWSProperty(E_PropKey.AheadOfEnemy, true);
		WorldEffects.SetWSProperty(E_PropKey.KillTarget, true);
	}

	public override bool ValidateContextPreconditions(WorldState current, bool planning)
	{
		return ValidateAction() && (Owner.BlackBoard.AttackType == E_AIAttackType.Melee || Owner.GetAction(E_GOAPAction.ThrowAI) == null);
	}

	public override void Activate()
	{
		AgentActionFireAI action = AgentActionFactory.Create(AgentActionFactory.E_Type.FireAI) as AgentActionFireAI;
		action.Target = Owner.BlackBoard.DangerousEnemy;
		SendAction(action);
	}

	public override bool ValidateAction()
	{
		return base.ValidateAction() && Owner.BlackBoard.DangerousEnemy != null && Owner.BlackBoard.DangerousEnemy.IsAlive;
	}
}
