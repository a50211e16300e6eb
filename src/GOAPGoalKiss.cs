/// <summary>
/// The player kisses BlackBoard.Desires.MeleeTarget once a kiss is asked for (WorldState Kiss set
/// true).
/// </summary>
public class GOAPGoalKiss : GOAPGoal
{
	public GOAPGoalKiss(AgentHuman owner) : base(E_GOAPGoals.Kiss, owner)
	{
	}

	public override void InitGoal()
	{
		GoalProps.SetWSProperty(E_PropKey.Kiss, false);
	}

	protected override float GetRelevancy()
	{
		if (!GetWSBool(E_PropKey.Kiss))
			return 0;
		// ComponentPlayer asks only with a target, but it may have gone since.
		if (Owner.BlackBoard.Desires.MeleeTarget == null)
		{
			Owner.WorldState.SetWSProperty(E_PropKey.Kiss, false);
			return 0;
		}
		return Owner.BlackBoard.GoapSetup.KissRelevancy;
	}

	protected override float GetDelay()
	{
		return Owner.BlackBoard.GoapSetup.KissDelay;
	}
}
