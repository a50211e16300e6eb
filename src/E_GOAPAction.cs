/// <summary>
/// The actions GOAPActionFactory builds and AgentHuman.GetAction looks up. The planner tries them
/// in this order.
/// </summary>
public enum E_GOAPAction
{
	Move,
	Goto,
	Patrol,
	Jump,
	PlayAnim,
	CheckEvent,
	CheckLostEnemy,
	Run,
	WeaponChange,
	FireAI,
	LookatTarget,
	Chase,
	ThrowAI,
	DodgeStrafe,
	RunAway,
	SlingAI,
	Defense,
	DodgePlayer,
	Kiss,
}
