using UnityEngine;

/// <summary>
/// Walks (Motion Walk) or runs over the navmesh to the action's FinalPosition and ends within
/// 0.5 m of it. Motion is read every frame, so a sender may speed the walk up on the way.
/// </summary>
public class AnimStateGoTo : AnimState
{
    private AgentActionGoTo Action;

    public AnimStateGoTo(Animation anims, AgentHuman owner, SageLibrary_GameController sage)
        : base(anims, owner, sage)
    {
    }

    protected override void Initialize(AgentAction action)
    {
        base.Initialize(action);
        Action = action as AgentActionGoTo;
        if (!SetTargetLocation(Action.FinalPosition))
        {
            Debug.LogWarning(ToString() + " SetTargetLocation Failed - " + Action.FinalPosition);
            Release();
        }
    }

    public override void OnDeactivate()
    {
        base.OnDeactivate();
        Action.SetSuccess();
        Action = null;
    }

    public override void Update()
    {
        if (Vector3.Distance(Owner.Transform.position, Action.FinalPosition) < 0.5f)
        {
            Release();
            return;
        }
        float maxSpeed = Action.Motion == E_MotionType.Walk ? Owner.BlackBoard.BaseSetup.MaxWalkSpeed : Owner.BlackBoard.BaseSetup.MaxRunSpeed;
        Owner.NavMeshAgent.speed = Mathf.Lerp(Owner.NavMeshAgent.speed, maxSpeed, Time.deltaTime * 5f);
        Owner.BlackBoard.Speed = Owner.NavMeshAgent.speed;
        if (Owner.NavMeshAgent.velocity != Vector3.zero)
        {
            Owner.BlackBoard.Desires.Rotation.SetLookRotation(Owner.NavMeshAgent.velocity.normalized);
        }
        Sage.SetSpeed();
    }

    /// <summary>
    /// A new GoTo ends the current one and heads for the new position.
    /// </summary>
    public override bool HandleNewAction(AgentAction action)
    {
        if (action is AgentActionGoTo)
        {
            Action.SetSuccess();
            SetFinished(false);
            Initialize(action);
            return true;
        }
        return HandleReaction(action);
    }
}
