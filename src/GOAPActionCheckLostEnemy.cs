/// <summary>
/// Runs (AgentActionGoTo) to where the enemy was last seen, kept in the EnemyLost fact.
/// </summary>
public class GOAPActionCheckLostEnemy : GOAPAction
{
	public GOAPActionCheckLostEnemy(AgentHuman owner) : base(E_GOAPAction.CheckLostEnemy, owner)
	{
	}

	public override void InitAction()
	{
		WorldEffects.SetWSProperty(E_PropKey.SeeEnemy, true);
		Cost = 2;
	}

	public override bool ValidateContextPreconditions(WorldState current, bool planning)
	{
		return Owner.Memory.GetValidFact(E_EventTypes.EnemyLost) != null;
	}

	public override void Activate()
	{
		AgentActionGoTo action = AgentActionFactory.Create(AgentActionFactory.E_Type.Goto) as AgentActionGoTo;
		action.FinalPosition = Owner.Memory.GetValidFact(E_EventTypes.EnemyLost).Position;
		action.Motion = E_MotionType.Run;
		SendAction(action);
	}
}
