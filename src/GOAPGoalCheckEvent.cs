/// <summary>
/// Reacts to the last fact added to memory (WorldState Event) until it is checked (Event None).
/// </summary>
public class GOAPGoalCheckEvent : GOAPGoal
{
	public GOAPGoalCheckEvent(AgentHuman owner) : base(E_GOAPGoals.CheckEvent, owner)
	{
	}

	public override void InitGoal()
	{
		GoalProps.SetWSProperty(E_PropKey.Event, E_EventTypes.None);
	}

	protected override float GetRelevancy()
	{
		WorldStateProp prop = Owner.WorldState.GetWSProperty(E_PropKey.Event);
		return prop != null && prop.GetEvent() != E_EventTypes.None ? Owner.BlackBoard.GoapSetup.CheckEventRelevancy : 0;
	}

	protected override float GetDelay()
	{
		return Owner.BlackBoard.GoapSetup.CheckEventDelay;
	}
}
