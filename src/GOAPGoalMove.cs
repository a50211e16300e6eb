/// <summary>
/// The player moves while the stick is held: ComponentPlayer sets AtTargetPos false then and true
/// once it is let go.
/// </summary>
public class GOAPGoalMove : GOAPGoal
{
	public GOAPGoalMove(AgentHuman owner) : base(E_GOAPGoals.Move, owner)
	{
	}

	public override void InitGoal()
	{
		GoalProps.SetWSProperty(E_PropKey.AtTargetPos, true);
	}

	protected override float GetRelevancy()
	{
		return GetWSBool(E_PropKey.AtTargetPos) ? 0 : Owner.BlackBoard.GoapSetup.MoveRelevancy;
	}

	protected override float GetDelay()
	{
		return Owner.BlackBoard.GoapSetup.MoveDelay;
	}
}
