/// <summary>
/// The ranged attack of agents whose attack type is Remote: throws the agent's weapon at
/// BlackBoard.DangerousEnemy (AgentActionFireAI) from within combat range.
/// </summary>
public class GOAPActionThrowAI : GOAPActionFireAI
{
	public GOAPActionThrowAI(AgentHuman owner) : base(E_GOAPAction.ThrowAI, owner)
	{
	}

	public override bool ValidateContextPreconditions(WorldState current, bool planning)
	{
		return ValidateAction() && Owner.BlackBoard.AttackType == E_AIAttackType.Remote;
	}

	// The throw is made with the ThrowAI weapon; the fists are back in hand after it.
	public override void Activate()
	{
		Owner.WeaponsComponent.SwitchWeapons(E_WeaponType.ThrowAI);
		base.Activate();
	}

	public override void Deactivate()
	{
		base.Deactivate();
		Owner.WeaponsComponent.SwitchWeapons(E_WeaponType.Boxing);
	}
}
