/// <summary>
/// Carries no data; the kissed agent is BlackBoard.Desires.MeleeTarget.
/// </summary>
public class AgentActionKiss : AgentAction {

    public AgentActionKiss() : base(AgentActionFactory.E_Type.Kiss) {
    }
}
