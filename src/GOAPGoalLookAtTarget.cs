/// <summary>
/// Turns to face the enemy it sees.
/// </summary>
public class GOAPGoalLookAtTarget : GOAPGoal
{
	public GOAPGoalLookAtTarget(AgentHuman owner) : base(E_GOAPGoals.LookAtTarget, owner)
	{
	}

	public override void InitGoal()
	{
		GoalProps.SetWSProperty(E_PropKey.LookingAtTarget, true);
	}

	protected override float GetRelevancy()
	{
		// The goal is relevant while an enemy is seen but not faced; GOAPActionLookAtTarget's
		// effect sets LookingAtTarget true.
		return GetWSBool(E_PropKey.SeeEnemy) && !GetWSBool(E_PropKey.LookingAtTarget) ? Owner.BlackBoard.GoapSetup.LookAtTargetRelevancy : 0;
	}

	protected override float GetDelay()
	{
		// After Deactivate the goal's relevancy stays zero for this long.
		return Owner.BlackBoard.GoapSetup.LookAtTargetDelay;
	}
}
