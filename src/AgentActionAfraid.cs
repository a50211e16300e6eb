/// <summary>
/// Data-free action tagged with the Afraid type from AgentActionFactory.
/// </summary>
public class AgentActionAfraid : AgentAction {

    public AgentActionAfraid() : base(AgentActionFactory.E_Type.Afraid) {
    }
}
