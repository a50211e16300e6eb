using UnityEngine;

/// <summary>
/// The player stands at the basket with the ball; each BasketThrow action plays a throw. An Idle
/// action (EndBasketball) leaves it.
/// </summary>
public class AnimStateBasketball : AnimState
{
    private AgentAction Action;

    public AnimStateBasketball(Animation anims, AgentHuman owner, SageLibrary_GameController sage)
        : base(anims, owner, sage)
    {
    }

    protected override void Initialize(AgentAction action)
    {
        base.Initialize(action);
        Action = action;
        Owner.BlackBoard.MoveDir = Vector3.zero;
        Owner.BlackBoard.Speed = 0f;
        Sage.SetSpeed();
        Sage.Trigger_Basketball();
    }

    public override void OnDeactivate()
    {
        base.OnDeactivate();
        Action.SetSuccess();
        Action = null;
    }

    public override bool HandleNewAction(AgentAction action)
    {
        if (action is AgentActionBasketThrow)
        {
            Sage.Trigger_BasketThrow();
            action.SetSuccess();
            return true;
        }
        if (action is AgentActionBasketball)
        {
            action.SetSuccess();
            return true;
        }
        return false;
    }
}
