/// <summary>
/// Escort command: follow Target until within 2 m of it.
/// </summary>
public class AgentActionTransferTask : AgentAction {

    public AgentHuman Target;

    public AgentActionTransferTask() : base(AgentActionFactory.E_Type.TransferTask) {
    }
}
