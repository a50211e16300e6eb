/// <summary>
/// Base of the commands AgentActionFactory pools. An action is active from Create until a handler
/// marks it succeeded or failed; BlackBoard.PostUpdate then hands it back to the factory.
/// </summary>
public abstract class AgentAction
{
    public enum E_State
    {
        Active,
        Success,
        Failed,
        Unused,
    }

    public AgentActionFactory.E_Type Type { get; private set; }

    public E_State Status { get; private set; }

    protected AgentAction(AgentActionFactory.E_Type type)
    {
        Type = type;
        Status = E_State.Unused;
    }

    /// <summary>
    /// Puts the data fields back to their start values; actions with data override it.
    /// </summary>
    public virtual void Reset()
    {
    }

    public void SetActive()
    {
        Status = E_State.Active;
    }

    public void SetSuccess()
    {
        Status = E_State.Success;
    }

    public void SetFailed()
    {
        Status = E_State.Failed;
    }

    public void SetUnused()
    {
        Status = E_State.Unused;
    }

    public bool IsActive()
    {
        return Status == E_State.Active;
    }

    public bool IsFailed()
    {
        return Status == E_State.Failed;
    }
}
