/// <summary>
/// The player side-steps once the dodge button sets BlackBoard.Desires.DodgeOn.
/// </summary>
public class GOAPGoalDodgePlayer : GOAPGoal
{
	public GOAPGoalDodgePlayer(AgentHuman owner) : base(E_GOAPGoals.DodgePlayer, owner)
	{
	}

	public override void InitGoal()
	{
		GoalProps.SetWSProperty(E_PropKey.InDodge, true);
	}

	protected override float GetRelevancy()
	{
		// Only the button flag counts; no enemy or range check is made.
		return Owner.BlackBoard.Desires.DodgeOn ? Owner.BlackBoard.GoapSetup.DodgePlayerRelevancy : 0;
	}

	protected override float GetDelay()
	{
		return Owner.BlackBoard.GoapSetup.DodgePlayerDelay;
	}

	public override void Deactivate()
	{
		// Clearing DodgeOn and InDodge lets the next press ask again, since InDodge left true
		// would count the goal as met.
		base.Deactivate();
		Owner.BlackBoard.Desires.DodgeOn = false;
		Owner.WorldState.SetWSProperty(E_PropKey.InDodge, false);
	}
}
