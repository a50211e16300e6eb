/// <summary>
/// Data-free action tagged with the Death type from AgentActionFactory.
/// </summary>
public class AgentActionDeath : AgentAction {

    public AgentActionDeath() : base(AgentActionFactory.E_Type.Death) {
    }
}
