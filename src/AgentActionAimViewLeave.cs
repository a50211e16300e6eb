/// <summary>
/// Data-free action tagged with the AimViewLeave type from AgentActionFactory.
/// </summary>
public class AgentActionAimViewLeave : AgentAction {

    public AgentActionAimViewLeave() : base(AgentActionFactory.E_Type.AimViewLeave) {
    }
}
