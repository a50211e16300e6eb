/// <summary>
/// Flees from the enemy to an escape point (BlackBoard.GetEscapePoint).
/// </summary>
public class GOAPGoalRunAway : GOAPGoal
{
	public GOAPGoalRunAway(AgentHuman owner) : base(E_GOAPGoals.RunAway, owner)
	{
	}

	public override void InitGoal()
	{
		GoalProps.SetWSProperty(E_PropKey.Run, true);
	}

	protected override float GetRelevancy()
	{
		BlackBoard bb = Owner.BlackBoard;
		if (bb.DangerousEnemy == null || !bb.DangerousEnemy.IsAlive)
			return 0;
		// Agents that cannot attack always flee; the others only when fear is full.
		if (Owner.GetAction(E_GOAPAction.FireAI) == null || bb.Fear >= bb.CombatSetup.FearMax)
			return bb.GoapSetup.RunAwayRelevancy;
		return 0;
	}

	protected override float GetDelay()
	{
		return Owner.BlackBoard.GoapSetup.RunAwayDelay;
	}

	public override void Deactivate()
	{
		base.Deactivate();
		Owner.WorldState.SetWSProperty(E_PropKey.Run, false);
	}
}
