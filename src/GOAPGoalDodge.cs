/// <summary>
/// Side-steps an attack of the enemy that faces it within melee range, the more likely the higher
/// BlackBoard.Dodge.
/// </summary>
public class GOAPGoalDodge : GOAPGoal
{
	public GOAPGoalDodge(AgentHuman owner) : base(E_GOAPGoals.Dodge, owner)
	{
	}

	public override void InitGoal()
	{
		GoalProps.SetWSProperty(E_PropKey.InDodge, true);
	}

	protected override float GetRelevancy()
	{
		BlackBoard bb = Owner.BlackBoard;
		if (!GetWSBool(E_PropKey.SeeEnemy) || !GetWSBool(E_PropKey.EnemyLookingAtMe) || bb.DangerousEnemy == null
		    || !bb.DangerousEnemy.BlackBoard.IsPlayAttackAnim || bb.DistanceToTarget > bb.MeleeRange)
			return 0;
		return bb.GoapSetup.DodgeRelevancy * bb.Dodge / bb.CombatSetup.DodgeMax;
	}

	protected override float GetDelay()
	{
		return Owner.BlackBoard.GoapSetup.DodgeDelay;
	}

	public override void Deactivate()
	{
		base.Deactivate();
		Owner.WorldState.SetWSProperty(E_PropKey.InDodge, false);
	}
}
