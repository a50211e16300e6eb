/*
 * Dodge action naming the human agent to dodge and a strafe direction.
 */
using UnityEngine;

public class AgentActionDodgePlayer : AgentAction {

    public AgentHuman Target;

    public E_StrafeDirection StrafeDirection;

    public AgentActionDodgePlayer() : base(AgentActionFactory.E_Type.DodgePlayer) {
    }
}
