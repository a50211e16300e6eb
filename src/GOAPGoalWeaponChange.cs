/// <summary>
/// Changes to BlackBoard.Desires.WeaponType once a change is asked for (WorldState WeaponChange set
/// true).
/// </summary>
public class GOAPGoalWeaponChange : GOAPGoal
{
	public GOAPGoalWeaponChange(AgentHuman owner) : base(E_GOAPGoals.WeaponChange, owner)
	{
	}

	public override void InitGoal()
	{
		GoalProps.SetWSProperty(E_PropKey.WeaponChange, false);
	}

	protected override float GetRelevancy()
	{
		return GetWSBool(E_PropKey.WeaponChange) ? Owner.BlackBoard.GoapSetup.WeaponChangeRelevancy : 0;
	}

	protected override float GetDelay()
	{
		return Owner.BlackBoard.GoapSetup.WeaponChangeDelay;
	}
}
