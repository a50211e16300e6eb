/// <summary>
/// Switches to BlackBoard.Desires.WeaponType (AgentActionWeaponChange).
/// </summary>
public class GOAPActionWeaponChange : GOAPAction
{
	public GOAPActionWeaponChange(AgentHuman owner) : base(E_GOAPAction.WeaponChange, owner)
	{
	}

	public override void InitAction()
	{
		// The goal runs while WeaponChange is true, and this effect sets it false, which meets the
		// goal's props.
		WorldPreconditions.SetWSProperty(E_PropKey.WeaponChange, true);
		WorldEffects.SetWSProperty(E_PropKey.WeaponChange, false);
	}

	public override void Activate()
	{
		AgentActionWeaponChange action = AgentActionFactory.Create(AgentActionFactory.E_Type.WeaponChange) as AgentActionWeaponChange;
		// WeaponType is read once, on activation, so a desire changed later needs another request.
		action.NewWeapon = Owner.BlackBoard.Desires.WeaponType;
		SendAction(action);
	}
}
