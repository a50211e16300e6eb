/*
 * Sends an agent to a fixed position by navigation: Initialize sets the NavMesh target from the
 * run action's FinalPosition and releases at once if that fails, Update ramps the NavMesh speed
 * toward 5 and mirrors it into the blackboard and controller, and the state releases within 1 unit
 * of the goal, succeeding the action on deactivate.
 */
using UnityEngine;

public class AnimStateRun : AnimState
{
    private AgentActionRun Action;
    private float checkTime;

    public AnimStateRun(UnityEngine.Animation anims, AgentHuman owner, SageLibrary_GameController sage)
        : base(anims, owner, sage)
    {
    }

    public override void OnActivate(AgentAction action)
    {
        base.OnActivate(action);
    }

    public override void OnDeactivate()
    {
        base.OnDeactivate();
        Action.SetSuccess();
    }

    protected override void Initialize(AgentAction action)
    {
        base.Initialize(action);

        Action = (action as AgentActionRun);

        if (!SetTargetLocation(Action.FinalPosition))
        {
            Debug.LogWarning(ToString() + " SetTargetLocation Failed - " + Action.FinalPosition);
            Release();
        }
    }

    public override void Reset()
    {
        base.Reset();
    }

    public override void Update()
    {
        if (Vector3.Distance(Owner.transform.position, Action.FinalPosition) < 1)
        {
            Release();
            return;
        }

        checkTime += Time.deltaTime;

        // checkTime only grows, so after the first second the cached Transform is resynced to the
        // GameObject's rotation on every frame where the two differ.
        if (checkTime > 1f && Owner.Transform.rotation != Owner.gameObject.transform.rotation)
        {
            Owner.Transform.rotation = Owner.gameObject.transform.rotation;
        }

        
        Owner.BlackBoard.Desires.Rotation = Owner.Transform.rotation;
        Owner.NavMeshAgent.speed = Mathf.Lerp(Owner.NavMeshAgent.speed, 5f, Time.deltaTime * 5f);
        Owner.BlackBoard.Speed = Owner.NavMeshAgent.speed;
        Sage.SetSpeed();
    }

    public override bool HandleNewAction(AgentAction action)
    {
        return false;
    }
}
