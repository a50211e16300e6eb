/// <summary>
/// AI dodge command carrying the side to strafe to.
/// </summary>
public class AgentActionDodgeStrafe : AgentAction {

    public E_StrafeDirection StrafeDirection;

    public AgentActionDodgeStrafe() : base(AgentActionFactory.E_Type.DodgeStrafe) {
    }
}
