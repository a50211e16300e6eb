/// <summary>
/// Runs after BlackBoard.DangerousEnemy (AgentActionChase) until within attack range of it:
/// the reach of a blow (ProjectileBoxing.Reach) for a melee attacker, combat range for a ranged one.
/// </summary>
public class GOAPActionChase : GOAPAction
{
	public GOAPActionChase(AgentHuman owner) : base(E_GOAPAction.Chase, owner)
	{
	}

	public override void InitAction()
	{
		WorldEffects.SetWSProperty(E_PropKey.SeeEnemy, true);
		WorldEffects.SetWSProperty(E_PropKey.AheadOfEnemy, true);
		Cost = 2;
	}

	public override bool ValidateContextPreconditions(WorldState current, bool planning)
	{
		return Owner.BlackBoard.DangerousEnemy != null && Owner.BlackBoard.DangerousEnemy.IsAlive;
	}

	public override void Activate()
	{
		BlackBoard bb = Owner.BlackBoard;
		AgentActionChase action = AgentActionFactory.Create(AgentActionFactory.E_Type.Chase) as AgentActionChase;
		action.Motion = E_MotionType.Run;
		action.MinDistance = bb.AttackType == E_AIAttackType.Melee ? ProjectileBoxing.Reach : bb.CombatRange;
		SendAction(action);
	}
}
