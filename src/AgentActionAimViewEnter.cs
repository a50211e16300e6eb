/// <summary>
/// Data-free action tagged with the AimViewEnter type from AgentActionFactory.
/// </summary>
public class AgentActionAimViewEnter : AgentAction {

    public AgentActionAimViewEnter() : base(AgentActionFactory.E_Type.AimViewEnter) {
    }
}
