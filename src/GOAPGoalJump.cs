/// <summary>
/// Jumps once a jump is asked for (WorldState Jump set true).
/// </summary>
public class GOAPGoalJump : GOAPGoal
{
	public GOAPGoalJump(AgentHuman owner) : base(E_GOAPGoals.Jump, owner)
	{
	}

	public override void InitGoal()
	{
		GoalProps.SetWSProperty(E_PropKey.Jump, false);
	}

	protected override float GetRelevancy()
	{
		return GetWSBool(E_PropKey.Jump) ? Owner.BlackBoard.GoapSetup.JumpRelevancy : 0;
	}

	protected override float GetDelay()
	{
		return Owner.BlackBoard.GoapSetup.JumpDelay;
	}
}
