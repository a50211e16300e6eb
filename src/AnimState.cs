using UnityEngine;

/// <summary>
/// One animation state of an AnimFSM. OnActivate starts it with the action it handles (null for
/// the default state), Release marks it finished and the FSM then deactivates and resets it.
/// </summary>
public abstract class AnimState
{
    protected Animation AnimEngine;
    protected AgentHuman Owner;
    protected SageLibrary_GameController Sage;
    private bool m_IsFinished = true;

    public AnimState(Animation anims, AgentHuman owner, SageLibrary_GameController sage)
    {
        AnimEngine = anims;
        Owner = owner;
        Sage = sage;
    }

    public virtual void OnActivate(AgentAction action)
    {
        SetFinished(false);
        Initialize(action);
    }

    public virtual void OnDeactivate()
    {
    }

    public virtual void Reset()
    {
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Returns true when this state takes the action itself, so the FSM stays in it.
    /// </summary>
    public virtual bool HandleNewAction(AgentAction action)
    {
        return false;
    }

    protected virtual void Initialize(AgentAction action)
    {
    }

    public virtual void Release()
    {
        SetFinished(true);
    }

    public bool IsFinished()
    {
        return m_IsFinished;
    }

    public void SetFinished(bool finished)
    {
        m_IsFinished = finished;
    }

    /// <summary>
    /// The one-shot reactions a state plays without being left: an attack, hits, rest and the
    /// social gestures. Actions that only mark a moment (blocked hit, aim view, start) just succeed.
    /// </summary>
    protected bool HandleReaction(AgentAction action)
    {
        if (action is AgentActionAttack)
        {
            Sage.TriggerAttack();
        }
        else if (action is AgentActionInjury)
        {
            Sage.TriggerInjury();
        }
        else if (action is AgentActionAIHit)
        {
            if ((action as AgentActionAIHit).Type == E_AIHit.LEFT)
            {
                Sage.Trigger_HitLeft();
            }
            else
            {
                Sage.Trigger_HitRight();
            }
        }
        else if (action is AgentActionRest)
        {
            Sage.TriggerRest();
        }
        else if (action is AgentActionGreet)
        {
            Sage.Trigger_Hello();
        }
        else if (action is AgentActionProvoke)
        {
            Sage.Trigger_Provoke();
        }
        else if (action is AgentActionThreat)
        {
            Sage.Trigger_Threat();
        }
        else if (action is AgentActionAfraid)
        {
            Sage.Trigger_Afraid();
        }
        else if (action is AgentActionGift)
        {
            Sage.Trigger_Happy();
        }
        else if (!(action is AgentActionInjuryFake || action is AgentActionAimViewEnter || action is AgentActionAimViewLeave || action is AgentActionStart))
        {
            return false;
        }
        action.SetSuccess();
        return true;
    }

    /// <summary>
    /// Sets the desired rotation to face the position on the level.
    /// </summary>
    protected void LookAt(Vector3 position)
    {
        Vector3 dir = position - Owner.Transform.position;
        dir.y = 0f;
        if (dir != Vector3.zero)
        {
            Owner.BlackBoard.Desires.Rotation.SetLookRotation(dir.normalized);
        }
    }

    /// <summary>
    /// Sends the navmesh agent to the position; false when no path leads there.
    /// </summary>
    protected bool SetTargetLocation(Vector3 position)
    {
        NavMeshPath path = new NavMeshPath();
        if (!NavMesh.CalculatePath(Owner.Transform.position, position, Owner.NavMeshAgent.walkableMask, path))
        {
            return false;
        }
        Owner.NavMeshAgent.destination = position;
        return true;
    }
}
