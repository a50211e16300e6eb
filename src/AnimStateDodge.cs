/*
 * Initialize reads the side from an AgentActionDodgePlayer or an AgentActionDodgeStrafe and calls
 * Move with the owner's right vector or its negation. It sets both BlackBoard.DodgeTime and the
 * state's own end time 0.4 s ahead, then triggers the matching dodge. Update releases the state at
 * that end time, and OnDeactivate calls Stop, clears IsDodoge and succeeds the action. Subclasses
 * override Move and Stop to drive the body another way.
 */
using UnityEngine;

/// <summary>
/// Side step: the body moves RollDistance to the action's side in 0.4 s, during which
/// BlackBoard.IsDodoge is set and hits are ignored. The AI strafes on its navmesh agent.
/// </summary>
public class AnimStateDodge : AnimState
{
    protected const float DodgeDuration = 0.4f;
    private AgentAction Action;
    private float EndOfStateTime;

    public AnimStateDodge(Animation anims, AgentHuman owner, SageLibrary_GameController sage)
        : base(anims, owner, sage)
    {
    }

    protected override void Initialize(AgentAction action)
    {
        base.Initialize(action);
        Action = action;
        E_StrafeDirection direction = action is AgentActionDodgePlayer ? (action as AgentActionDodgePlayer).StrafeDirection : (action as AgentActionDodgeStrafe).StrafeDirection;
        Move(direction == E_StrafeDirection.Left ? -Owner.Transform.right : Owner.Transform.right);
        Owner.BlackBoard.IsDodoge = true;
        Owner.BlackBoard.DodgeTime = Time.timeSinceLevelLoad + DodgeDuration;
        EndOfStateTime = Time.timeSinceLevelLoad + DodgeDuration;
        Sage.speed = 0f;
        if (direction == E_StrafeDirection.Left)
        {
            Sage.Trigger_DodgeLeft();
        }
        else
        {
            Sage.Trigger_DodgeRight();
        }
    }

    protected virtual void Move(Vector3 side)
    {
        Owner.NavMeshAgent.updateRotation = false;
        // Speed is distance over duration, so the agent covers the roll within the 0.4 s window; a
        // RollDistance of 2 gives a speed of 5.
        Owner.NavMeshAgent.speed = Owner.BlackBoard.BaseSetup.RollDistance / DodgeDuration;
        SetTargetLocation(Owner.Transform.position + side * Owner.BlackBoard.BaseSetup.RollDistance);
        Owner.BlackBoard.Speed = 0f;
    }

    protected virtual void Stop()
    {
        // Move turned navmesh rotation off so the sideways slide does not turn the body, and this
        // turns it back on.
        Owner.NavMeshAgent.updateRotation = true;
    }

    public override void OnDeactivate()
    {
        base.OnDeactivate();
        Stop();
        Owner.BlackBoard.IsDodoge = false;
        Action.SetSuccess();
        Action = null;
    }

    public override void Update()
    {
        if (EndOfStateTime <= Time.timeSinceLevelLoad)
        {
            Release();
        }
    }
}
