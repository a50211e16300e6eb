using UnityEngine;

/// <summary>
/// AI side step: the navmesh agent strafes RollDistance to the action's side in 0.4 s, during which
/// BlackBoard.IsDodoge is set and hits are ignored.
/// </summary>
public class AnimStateDodge : AnimState
{
    private const float DodgeDuration = 0.4f;
    private AgentActionDodgeStrafe Action;
    private float EndOfStateTime;

    public AnimStateDodge(Animation anims, AgentHuman owner, SageLibrary_GameController sage)
        : base(anims, owner, sage)
    {
    }

    protected override void Initialize(AgentAction action)
    {
        base.Initialize(action);
        Action = action as AgentActionDodgeStrafe;
        Vector3 side = Action.StrafeDirection == E_StrafeDirection.Left ? -Owner.Transform.right : Owner.Transform.right;
        Owner.NavMeshAgent.updateRotation = false;
        Owner.NavMeshAgent.speed = Owner.BlackBoard.BaseSetup.RollDistance / DodgeDuration;
        SetTargetLocation(Owner.Transform.position + side * Owner.BlackBoard.BaseSetup.RollDistance);
        Owner.BlackBoard.IsDodoge = true;
        Owner.BlackBoard.DodgeTime = Time.timeSinceLevelLoad + DodgeDuration;
        EndOfStateTime = Time.timeSinceLevelLoad + DodgeDuration;
        Owner.BlackBoard.Speed = 0f;
        Sage.speed = 0f;
        if (Action.StrafeDirection == E_StrafeDirection.Left)
        {
            Sage.Trigger_DodgeLeft();
        }
        else
        {
            Sage.Trigger_DodgeRight();
        }
    }

    public override void OnDeactivate()
    {
        base.OnDeactivate();
        Owner.NavMeshAgent.updateRotation = true;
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
