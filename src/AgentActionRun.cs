using UnityEngine;

/// <summary>
/// Run command carrying the navmesh destination.
/// </summary>
public class AgentActionRun : AgentAction {

    public Vector3 FinalPosition;

    public AgentActionRun() : base(AgentActionFactory.E_Type.Run) {
    }
}
