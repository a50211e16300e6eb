/// <summary>
/// Stands at its place playing the spawn point's animations (AgentActionPlayAnim) until another
/// goal takes over. It is for spawn points that neither patrol, run nor walk a sling route.
/// WorldState PlayAnim is set meanwhile.
/// </summary>
public class GOAPActionPlayAnim : GOAPAction
{
	public GOAPActionPlayAnim(AgentHuman owner) : base(E_GOAPAction.PlayAnim, owner)
	{
	}

	public override void InitAction()
	{
		WorldPreconditions.SetWSProperty(E_PropKey.AtTargetPos, true);
		WorldEffects.SetWSProperty(E_PropKey.DoSpawnAction, false);
	}

	public override bool ValidateContextPreconditions(WorldState current, bool planning)
	{
		SpawnPointEnemy spawn = Owner.BlackBoard.SpawnPointEnemy;
		return spawn != null && spawn.InitState != SpawnPointEnemy.E_InitState.Patrol
			&& spawn.InitState != SpawnPointEnemy.E_InitState.Run && spawn.InitState != SpawnPointEnemy.E_InitState.Sling;
	}

	public override void Activate()
	{
		Owner.WorldState.SetWSProperty(E_PropKey.PlayAnim, true);
		SendAction(AgentActionFactory.Create(AgentActionFactory.E_Type.PlayAnim));
	}

	public override void Deactivate()
	{
		base.Deactivate();
		Owner.WorldState.SetWSProperty(E_PropKey.PlayAnim, false);
	}

	public override bool IsActionComplete()
	{
		return false;
	}

	/// <summary>
	/// AnimStatePlayAnim fails a PlayAnim sent while it already plays, which is no fault here.
	/// </summary>
	public override bool ValidateAction()
	{
		return true;
	}
}
