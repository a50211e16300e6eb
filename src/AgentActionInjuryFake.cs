/// <summary>
/// Carries no data; a hit blocked by a defending agent.
/// </summary>
public class AgentActionInjuryFake : AgentAction {

    public AgentActionInjuryFake() : base(AgentActionFactory.E_Type.InjuryFake) {
    }
}
