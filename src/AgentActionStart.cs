/// <summary>
/// Carries no data; the Start factory type alone identifies it.
/// </summary>
public class AgentActionStart : AgentAction {

    public AgentActionStart() : base(AgentActionFactory.E_Type.Start) {
    }
}
