/// <summary>
/// The player's weapons: those of every agent, and the picked-up object to throw. A press of the
/// attack button (Desires.WeaponTriggerOn) with fists or bat swings once at the melee target, through
/// the animation states.
/// </summary>
public class ComponentWeaponsPlayer : ComponentWeapons
{
	protected override void Awake()
	{
		base.Awake();
		gameObject.AddComponent<WeaponThrowPlayer>();
	}

	void Update()
	{
		BlackBoard bb = GetComponent<AgentHuman>().BlackBoard;
		if (bb.Desires.WeaponTriggerOn && (CurrentWeapon == E_WeaponType.Boxing || CurrentWeapon == E_WeaponType.Bat))
		{
			bb.Desires.WeaponTriggerOn = false;
			AgentActionAttack attack = AgentActionFactory.Create(AgentActionFactory.E_Type.Attack) as AgentActionAttack;
			attack.Target = bb.Desires.MeleeTarget;
			attack.AttackDir = transform.forward;
			bb.ActionAdd(attack);
		}
	}
}
