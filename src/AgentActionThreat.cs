/// <summary>
/// Carries no data; the Threat factory type alone identifies it.
/// </summary>
public class AgentActionThreat : AgentAction {

    public AgentActionThreat() : base(AgentActionFactory.E_Type.Threat) {
    }
}
