/// <summary>
/// Data-free action tagged with the Basketball type from AgentActionFactory.
/// </summary>
public class AgentActionBasketball : AgentAction {

    public AgentActionBasketball() : base(AgentActionFactory.E_Type.Basketball) {
    }
}
