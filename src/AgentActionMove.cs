/// <summary>
/// Carries no data; the body moves along BlackBoard.MoveDir while it stays active.
/// </summary>
public class AgentActionMove : AgentAction {

    public AgentActionMove() : base(AgentActionFactory.E_Type.Move) {
    }
}
