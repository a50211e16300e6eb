using UnityEngine;

/// <summary>
/// Chases BlackBoard.DangerousEnemy over the navmesh and ends once within the action's
/// MinDistance of it and facing it, or when there is no living enemy. The body faces the LookTarget
/// when one is given and UseNavMeshAgentRotation is off, else the way it moves.
/// </summary>
public class AnimStateChase : AnimState
{
    private AgentActionChase Action;

    public AnimStateChase(Animation anims, AgentHuman owner, SageLibrary_GameController sage)
        : base(anims, owner, sage)
    {
    }

    protected override void Initialize(AgentAction action)
    {
        base.Initialize(action);
        Action = action as AgentActionChase;
    }

    public override void OnDeactivate()
    {
        base.OnDeactivate();
        Action.SetSuccess();
        Action = null;
    }

    public override void Update()
    {
        AgentHuman target = Owner.BlackBoard.DangerousEnemy;
        if (target == null || !target.IsAlive)
        {
            Release();
            return;
        }
        if (Vector3.Distance(Owner.Transform.position, target.Position) < Action.MinDistance)
        {
            // Within range it stops and turns in place, and ends once it faces the enemy.
            if (Owner.IsHumanFoward(target.Position, SensorEyesAI.LookAngle))
            {
                Release();
                return;
            }
            Owner.NavMeshAgent.destination = Owner.Transform.position;
            LookAt(target.Position);
            Owner.Transform.rotation = Quaternion.Lerp(Owner.Transform.rotation, Owner.BlackBoard.Desires.Rotation, Time.deltaTime * 10f);
            return;
        }
        SetTargetLocation(target.Position);

        float maxSpeed = Action.Motion == E_MotionType.Walk ? Owner.BlackBoard.BaseSetup.MaxWalkSpeed : Owner.BlackBoard.BaseSetup.MaxRunSpeed;
        Owner.NavMeshAgent.speed = Mathf.Lerp(Owner.NavMeshAgent.speed, maxSpeed, Time.deltaTime * 5f);
        Owner.BlackBoard.Speed = Owner.NavMeshAgent.speed;

        Vector3 look = Owner.NavMeshAgent.velocity;
        if (!Action.UseNavMeshAgentRotation && Action.LookTarget != null)
        {
            look = Action.LookTarget.position - Owner.Transform.position;
            look.y = 0f;
        }
        if (look != Vector3.zero)
        {
            Owner.BlackBoard.Desires.Rotation.SetLookRotation(look.normalized);
        }
        Sage.SetSpeed();
    }

    public override bool HandleNewAction(AgentAction action)
    {
        if (action is AgentActionChase)
        {
            Action.SetSuccess();
            SetFinished(false);
            Initialize(action);
            return true;
        }
        return HandleReaction(action);
    }
}
