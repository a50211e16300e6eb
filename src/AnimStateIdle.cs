using UnityEngine;

/// <summary>
/// Default state of every character: stands still in the idle (or fighting) stance and plays the
/// one-shot reactions in place.
/// </summary>
public class AnimStateIdle : AnimState
{
    public AnimStateIdle(Animation anims, AgentHuman owner, SageLibrary_GameController sage)
        : base(anims, owner, sage)
    {
    }

    protected override void Initialize(AgentAction action)
    {
        base.Initialize(action);
        Owner.BlackBoard.Speed = 0f;
        if (Owner.NavMeshAgent != null)
        {
            Owner.NavMeshAgent.speed = 0f;
        }
        Sage.SetSpeed();
        Sage.SetIdleSpeed();
        if (action != null)
        {
            action.SetSuccess();
        }
    }

    public override bool HandleNewAction(AgentAction action)
    {
        if (action is AgentActionIdle)
        {
            action.SetSuccess();
            return true;
        }
        return HandleReaction(action);
    }
}
