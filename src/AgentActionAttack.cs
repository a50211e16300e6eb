/*
 * Attack action carrying an attack direction vector and the target agent.
 */
using UnityEngine;

public class AgentActionAttack : AgentAction {

    public Vector3 AttackDir;

    public Agent Target;

    public AgentActionAttack() : base(AgentActionFactory.E_Type.Attack) {
    }
}
