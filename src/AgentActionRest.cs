/// <summary>
/// Carries no data; the Rest factory type alone identifies it.
/// </summary>
public class AgentActionRest : AgentAction {

    public AgentActionRest() : base(AgentActionFactory.E_Type.Rest) {
    }
}
