/*
 * Chase action holding motion type, stopping distance, optional look target and a navmesh-rotation
 * flag.
 */
using UnityEngine;

public class AgentActionChase : AgentAction {

    public float MinDistance = 4f;

    public E_MotionType Motion = E_MotionType.Run;

    public Transform LookTarget;

    public bool UseNavMeshAgentRotation;

    public AgentActionChase() : base(AgentActionFactory.E_Type.Chase) {
    }

    /// <summary>
    /// A reset instance gets MinDistance 0.3, not the initializer's 4; Motion and the other fields
    /// match their defaults.
    /// </summary>
    public override void Reset() {
        Motion = E_MotionType.Run;
        LookTarget = null;
        MinDistance = 0.3f;
        UseNavMeshAgentRotation = false;
    }
}
