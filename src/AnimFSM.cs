using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Animation state machine of one character. Each new action goes first to the current state; if
/// that state does not take it, the state registered for the action's type replaces it. A finished
/// state gives way to DefaultAnimState.
/// </summary>
public abstract class AnimFSM
{
    protected Dictionary<AgentActionFactory.E_Type, AnimState> AnimStates = new Dictionary<AgentActionFactory.E_Type, AnimState>();
    protected AnimState DefaultAnimState;
    protected AnimState CurrentAnimState;
    protected Animation AnimEngine;
    protected AgentHuman Owner;
    protected SageLibrary_GameController Sage;

    public AnimFSM(Animation anims, AgentHuman owner, SageLibrary_GameController sage)
    {
        AnimEngine = anims;
        Owner = owner;
        Sage = sage;
    }

    /// <summary>
    /// Subclasses register their states and DefaultAnimState first, then call this.
    /// </summary>
    public virtual void Initialize()
    {
        CurrentAnimState = DefaultAnimState;
        CurrentAnimState.OnActivate(null);
    }

    public void UpdateAnimStates()
    {
        if (CurrentAnimState.IsFinished())
        {
            SwitchState(DefaultAnimState, null);
        }
        CurrentAnimState.Update();
    }

    /// <summary>
    /// An action the current state has already ended (failed) goes no further. One that neither
    /// the current state nor a registered state takes is failed, so its sender does not wait on it.
    /// </summary>
    public void DoAction(AgentAction action)
    {
        if (CurrentAnimState.HandleNewAction(action) || !action.IsActive())
        {
            return;
        }
        AnimState next;
        if (AnimStates.TryGetValue(action.Type, out next))
        {
            SwitchState(next, action);
        }
        else
        {
            action.SetFailed();
        }
    }

    /// <summary>
    /// Ends the current state and goes back to the default one.
    /// </summary>
    public void Reset()
    {
        SwitchState(DefaultAnimState, null);
    }

    private void SwitchState(AnimState next, AgentAction action)
    {
        CurrentAnimState.OnDeactivate();
        CurrentAnimState.Reset();
        CurrentAnimState = next;
        CurrentAnimState.OnActivate(action);
    }
}
