/// <summary>
/// Gets back within attack range of the enemy it sees (WorldState AheadOfEnemy, kept by
/// SensorEyesAI).
/// </summary>
public class GOAPGoalKeepCombatRange : GOAPGoal
{
	public GOAPGoalKeepCombatRange(AgentHuman owner) : base(E_GOAPGoals.KeepCombatRange, owner)
	{
	}

	public override void InitGoal()
	{
		GoalProps.SetWSProperty(E_PropKey.AheadOfEnemy, true);
	}

	protected override float GetRelevancy()
	{
		return GetWSBool(E_PropKey.SeeEnemy) && !GetWSBool(E_PropKey.AheadOfEnemy) ? Owner.BlackBoard.GoapSetup.KeepCombatRangeRelevancy : 0;
	}

	protected override float GetDelay()
	{
		return Owner.BlackBoard.GoapSetup.KeepCombatRangeDelay;
	}
}
