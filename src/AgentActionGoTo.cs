using UnityEngine;

/// <summary>
/// Go-to command: walk (or run) over the navmesh to FinalPosition.
/// </summary>
public class AgentActionGoTo : AgentAction {

    public Vector3 FinalPosition;

    public E_MotionType Motion = E_MotionType.Walk;

    public AgentActionGoTo() : base(AgentActionFactory.E_Type.Goto) {
    }

    public override void Reset() {
        FinalPosition = Vector3.zero;
        Motion = E_MotionType.Walk;
    }
}
