/// <summary>
/// Attacks the enemy it sees, unless too afraid. It rests BaseSetup.AttackTime between attacks.
/// </summary>
public class GOAPGoalKillTarget : GOAPGoal
{
	public GOAPGoalKillTarget(AgentHuman owner) : base(E_GOAPGoals.KillTarget, owner)
	{
	}

	public override void InitGoal()
	{
		GoalProps.SetWSProperty(E_PropKey.KillTarget, true);
	}

	protected override float GetRelevancy()
	{
		BlackBoard bb = Owner.BlackBoard;
		// Fear at or above CombatSetup.FearMax gives 0, which is when GOAPGoalRunAway takes over
		// for agents that can attack.
		if (!GetWSBool(E_PropKey.SeeEnemy) || bb.DangerousEnemy == null || !bb.DangerousEnemy.IsAlive || bb.Fear >= bb.CombatSetup.FearMax)
			return 0;
		return bb.GoapSetup.KillTargetRelevancy;
	}

	protected override float GetDelay()
	{
		return Owner.BlackBoard.BaseSetup.AttackTime;
	}

	public override void Deactivate()
	{
		base.Deactivate();
		// KillTarget is set back to false so the goal reads as unmet again, since ManageGoals
		// skips satisfied goals other than the current one.
		Owner.WorldState.SetWSProperty(E_PropKey.KillTarget, false);
	}
}
