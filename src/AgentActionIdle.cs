/// <summary>
/// Carries no data; the Idle factory type alone identifies it.
/// </summary>
public class AgentActionIdle : AgentAction {

    public AgentActionIdle() : base(AgentActionFactory.E_Type.Idle) {
    }
}
