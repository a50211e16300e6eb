/// <summary>
/// The player's weapons: those of every agent, and the picked-up object to throw. A press of the
/// attack button (Desires.WeaponTriggerOn) with fists or bat swings once at the melee target, through
/// the animation states; the sling's release (Desires.WeaponTriggerUp) shoots at the remote target,
/// or straight ahead in aim view, and counts the shot.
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
		else if (bb.Desires.WeaponTriggerUp && CurrentWeapon == E_WeaponType.Sling)
		{
			bb.Desires.WeaponTriggerUp = false;
			AppManager.Instance.ModeManager.SlingShotAllNum++;
			AgentHuman target = bb.IsAimView ? null : bb.Desires.RemoteTarget;
			GetCurrentWeapon().Fire(target != null ? (target.Position - transform.position).normalized : transform.forward);
		}
	}
}
