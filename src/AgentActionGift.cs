/// <summary>
/// Carries no data; the Gift factory type alone identifies it.
/// </summary>
public class AgentActionGift : AgentAction {

    public AgentActionGift() : base(AgentActionFactory.E_Type.Gift) {
    }
}
