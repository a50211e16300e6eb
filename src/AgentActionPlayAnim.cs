/// <summary>
/// Carries no data; the animation comes from the agent's spawn point.
/// </summary>
public class AgentActionPlayAnim : AgentAction {

    public AgentActionPlayAnim() : base(AgentActionFactory.E_Type.PlayAnim) {
    }
}
