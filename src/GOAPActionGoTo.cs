using UnityEngine;

/// <summary>
/// Goes to a place (AgentActionGoTo). In a fight a ranged attacker runs to the AiRecon position
/// nearest to it that sees the enemy from between melee and combat range; else the agent walks to
/// its spawn target (GOAPGoalSpawnAction.GetSpawnTarget).
/// </summary>
public class GOAPActionGoTo : GOAPAction
{
	private Vector3 FinalPosition;
	private E_MotionType Motion;

	public GOAPActionGoTo(AgentHuman owner) : base(E_GOAPAction.Goto, owner)
	{
	}

	public override void InitAction()
	{
		WorldEffects.SetWSProperty(E_PropKey.AtTargetPos, true);
		WorldEffects.SetWSProperty(E_PropKey.AheadOfEnemy, true);
	}

	public override bool ValidateContextPreconditions(WorldState current, bool planning)
	{
		BlackBoard bb = Owner.BlackBoard;
		WorldStateProp see = current.GetWSProperty(E_PropKey.SeeEnemy);
		if (see == null || !see.GetBool())
		{
			if (bb.SpawnPointEnemy == null)
				return false;
			FinalPosition = GOAPGoalSpawnAction.GetSpawnTarget(bb.SpawnPointEnemy);
			Motion = E_MotionType.Walk;
			return true;
		}
		if (bb.AiRecon == null || bb.AttackType != E_AIAttackType.Remote)
			return false;
		AiRecon.NearPositionData best = null;
		foreach (AiRecon.NearPositionData data in bb.AiRecon.Positions)
		{
			if (data.SeeEnemy && data.Distance > 0 && data.DistanceToNearestEnemy >= bb.MeleeRange && data.DistanceToNearestEnemy <= bb.CombatRange
			    && (best == null || data.Distance < best.Distance))
				best = data;
		}
		if (best == null)
			return false;
		FinalPosition = best.Position;
		Motion = E_MotionType.Run;
		return true;
	}

	public override void Activate()
	{
		AgentActionGoTo action = AgentActionFactory.Create(AgentActionFactory.E_Type.Goto) as AgentActionGoTo;
		action.FinalPosition = FinalPosition;
		action.Motion = Motion;
		SendAction(action);
	}
}
