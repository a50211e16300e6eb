/// <summary>
/// Guards while the enemy faces it within melee range and BlackBoard.Defense is left.
/// </summary>
public class GOAPGoalDefense : GOAPGoal
{
	public GOAPGoalDefense(AgentHuman owner) : base(E_GOAPGoals.Defense, owner)
	{
	}

	public override void InitGoal()
	{
		GoalProps.SetWSProperty(E_PropKey.InDefense, true);
	}

	protected override float GetRelevancy()
	{
		BlackBoard bb = Owner.BlackBoard;
		// Relevancy is zero unless the enemy is seen, faces the agent, stands within MeleeRange,
		// and some Defense is left.
		if (!GetWSBool(E_PropKey.SeeEnemy) || !GetWSBool(E_PropKey.EnemyLookingAtMe) || bb.Defense <= 0 || bb.DistanceToTarget > bb.MeleeRange)
			return 0;
		// Relevancy scales with the Defense left: with DefenseRelevancy 0.8, Defense 5 and
		// DefenseMax 10 it is 0.4.
		return bb.GoapSetup.DefenseRelevancy * bb.Defense / bb.CombatSetup.DefenseMax;
	}

	protected override float GetDelay()
	{
		return Owner.BlackBoard.GoapSetup.DefenseDelay;
	}

	public override void Deactivate()
	{
		base.Deactivate();
		// Left true, InDefense would count the goal as met, and ManageGoals would skip it.
		Owner.WorldState.SetWSProperty(E_PropKey.InDefense, false);
	}
}
