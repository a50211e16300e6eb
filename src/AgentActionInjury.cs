/// <summary>
/// Carries no data; the Injury factory type alone identifies it.
/// </summary>
public class AgentActionInjury : AgentAction {

    public AgentActionInjury() : base(AgentActionFactory.E_Type.Injury) {
    }
}
