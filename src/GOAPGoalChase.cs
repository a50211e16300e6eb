/// <summary>
/// Goes after an enemy it knows of (BlackBoard.DangerousEnemy) or lost sight of (an EnemyLost fact)
/// until it sees it again.
/// </summary>
public class GOAPGoalChase : GOAPGoal
{
	public GOAPGoalChase(AgentHuman owner) : base(E_GOAPGoals.Chase, owner)
	{
	}

	public override void InitGoal()
	{
		GoalProps.SetWSProperty(E_PropKey.SeeEnemy, true);
	}

	protected override float GetRelevancy()
	{
		BlackBoard bb = Owner.BlackBoard;
		if (GetWSBool(E_PropKey.SeeEnemy) || bb.Fear >= bb.CombatSetup.FearMax)
			return 0;
		if ((bb.DangerousEnemy != null && bb.DangerousEnemy.IsAlive) || Owner.Memory.GetValidFact(E_EventTypes.EnemyLost) != null)
			return bb.GoapSetup.ChaseRelevancy;
		return 0;
	}

	protected override float GetDelay()
	{
		return Owner.BlackBoard.GoapSetup.ChaseDelay;
	}
}
