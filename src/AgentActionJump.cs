/// <summary>
/// Jump command; AnimStateJump counts JumpTime up from 0.
/// </summary>
public class AgentActionJump : AgentAction {

    public float JumpTime;

    public AgentActionJump() : base(AgentActionFactory.E_Type.Jump) {
    }
}
