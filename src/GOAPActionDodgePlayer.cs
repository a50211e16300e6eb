using UnityEngine;

/// <summary>
/// The player side-steps (AgentActionDodgePlayer) to the side the stick leans to, or a random one,
/// facing BlackBoard.Desires.MeleeTarget if there is one.
/// </summary>
public class GOAPActionDodgePlayer : GOAPAction
{
	public GOAPActionDodgePlayer(AgentHuman owner) : base(E_GOAPAction.DodgePlayer, owner)
	{
	}

	public override void InitAction()
	{
		WorldEffects.SetWSProperty(E_PropKey.InDodge, true);
	}

	public override void Activate()
	{
		BlackBoard bb = Owner.BlackBoard;
		bb.Desires.DodgeOn = false;
		AgentActionDodgePlayer action = AgentActionFactory.Create(AgentActionFactory.E_Type.DodgePlayer) as AgentActionDodgePlayer;
		action.Target = bb.Desires.MeleeTarget;
		float side = Vector3.Dot(bb.Desires.MoveDirection, Owner.Transform.right);
		if (side == 0)
			side = Random.Range(0, 2) == 0 ? -1 : 1;
		action.StrafeDirection = side < 0 ? E_StrafeDirection.Left : E_StrafeDirection.Right;
		SendAction(action);
	}
}
