/// <summary>
/// Carries no data; the Greet factory type alone identifies it.
/// </summary>
public class AgentActionGreet : AgentAction {

    public AgentActionGreet() : base(AgentActionFactory.E_Type.Greet) {
    }
}
