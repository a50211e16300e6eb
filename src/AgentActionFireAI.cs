/// <summary>
/// AI ranged attack (sling or throw) at Target.
/// </summary>
public class AgentActionFireAI : AgentAction {

    public AgentHuman Target;

    public AgentActionFireAI() : base(AgentActionFactory.E_Type.FireAI) {
    }
}
