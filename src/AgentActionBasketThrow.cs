/// <summary>
/// Data-free action tagged with the BasketThrow type from AgentActionFactory.
/// </summary>
public class AgentActionBasketThrow : AgentAction {

    public AgentActionBasketThrow() : base(AgentActionFactory.E_Type.BasketThrow) {
    }
}
