/*
 * Moves a police agent up to a target each frame: Update retargets navigation at 0.8 units short
 * of the target along the agent's own forward, faces along its NavMesh velocity, ramps speed
 * toward 2, and releases within 2 units, after which OnDeactivate succeeds the action.
 */
using UnityEngine;

public class AnimStateTransferTask : AnimState
{
    public AgentActionTransferTask Action;

    public AnimStateTransferTask(Animation anims, AgentHuman owner, SageLibrary_GameController sage)
        : base(anims, owner, sage)
    {
    }

    public override void OnActivate(AgentAction action)
    {
        base.OnActivate(action);
        Action = action as AgentActionTransferTask;
    }

    public override void OnDeactivate()
    {
        base.OnDeactivate();
        Action.SetSuccess();
        Action = null;
    }

    public override void Reset()
    {
        base.Reset();
    }

    public override void Update()
    {
        ChaseUpdate();
    }

    public override bool HandleNewAction(AgentAction action)
    {
        return false;
    }

    private void ChaseUpdate()
    {
        SetTargetLocation(Action.Target.Position - Owner.Transform.forward * 0.8f);
        // Velocity is checked for zero so that a stopped agent keeps its last facing instead of
        // getting a look rotation from a zero vector.
        if (Owner.NavMeshAgent.velocity.normalized != Vector3.zero)
        {
            Owner.BlackBoard.Desires.Rotation.SetLookRotation(Owner.NavMeshAgent.velocity.normalized);
        }
        Owner.NavMeshAgent.speed = Mathf.Lerp(Owner.NavMeshAgent.speed, 2f, Time.deltaTime * 2f);
        Owner.BlackBoard.Speed = Owner.NavMeshAgent.speed;
        Sage.SetSpeed();

        if (Vector3.Distance(Action.Target.Position, Owner.Transform.position) < 2f)
        {
            Release();
        }
    }
}
