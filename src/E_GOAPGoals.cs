/// <summary>
/// The goals GOAPGoalFactory builds. E_INVALID stands for no goal.
/// </summary>
public enum E_GOAPGoals
{
	E_INVALID = -1,
	Move,
	SpawnAction,
	Jump,
	CheckEvent,
	WeaponChange,
	KillTarget,
	LookAtTarget,
	RunAway,
	Chase,
	KeepCombatRange,
	Dodge,
	Defense,
	DodgePlayer,
	Kiss,
}
