/*
 * Its one effect is InDodge true, which the planner can reach through it; Activate sends one
 * strafe, and the base class follows it until it ends.
 */
using UnityEngine;

/// <summary>
/// Side-steps to a random side (AgentActionDodgeStrafe).
/// </summary>
public class GOAPActionDodgeStrafe : GOAPAction
{
	public GOAPActionDodgeStrafe(AgentHuman owner) : base(E_GOAPAction.DodgeStrafe, owner)
	{
	}

	public override void InitAction()
	{
		WorldEffects.SetWSProperty(E_PropKey.InDodge, true);
	}

	public override void Activate()
	{
		AgentActionDodgeStrafe action = AgentActionFactory.Create(AgentActionFactory.E_Type.DodgeStrafe) as AgentActionDodgeStrafe;
		// The integer Random.Range excludes 2, so each side has an even chance.
		action.StrafeDirection = Random.Range(0, 2) == 0 ? E_StrafeDirection.Left : E_StrafeDirection.Right;
		SendAction(action);
	}
}
