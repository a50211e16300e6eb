/// <summary>
/// Carries no data; the Provoke factory type alone identifies it.
/// </summary>
public class AgentActionProvoke : AgentAction {

    public AgentActionProvoke() : base(AgentActionFactory.E_Type.Provoke) {
    }
}
