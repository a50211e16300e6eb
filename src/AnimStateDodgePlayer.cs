using UnityEngine;

/// <summary>
/// The player's side step away from the action's Target: the body slides RollDistance to the
/// strafe side in 0.4 s, during which BlackBoard.IsDodoge is set and hits are ignored.
/// </summary>
public class AnimStateDodgePlayer : AnimState
{
    private const float DodgeDuration = 0.4f;
    private AgentActionDodgePlayer Action;
    private float EndOfStateTime;

    public AnimStateDodgePlayer(Animation anims, AgentHuman owner, SageLibrary_GameController sage)
        : base(anims, owner, sage)
    {
    }

    protected override void Initialize(AgentAction action)
    {
        base.Initialize(action);
        Action = action as AgentActionDodgePlayer;
        Vector3 side = Action.StrafeDirection == E_StrafeDirection.Left ? -Owner.Transform.right : Owner.Transform.right;
        Owner.BlackBoard.MoveDir = side;
        Owner.BlackBoard.Speed = Owner.BlackBoard.BaseSetup.RollDistance / DodgeDuration;
        Owner.BlackBoard.IsDodoge = true;
        Owner.BlackBoard.DodgeTime = Time.timeSinceLevelLoad + DodgeDuration;
        EndOfStateTime = Time.timeSinceLevelLoad + DodgeDuration;
        Sage.speed = 0f;
        AudioManager.Instance.PlaySound(SoundIds.Dodge);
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
        Owner.BlackBoard.MoveDir = Vector3.zero;
        Owner.BlackBoard.Speed = 0f;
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
