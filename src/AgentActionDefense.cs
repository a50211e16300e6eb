/// <summary>
/// Data-free action tagged with the Defense type from AgentActionFactory.
/// </summary>
public class AgentActionDefense : AgentAction {

    public AgentActionDefense() : base(AgentActionFactory.E_Type.Defense) {
    }
}
