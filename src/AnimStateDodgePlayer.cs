using UnityEngine;

/// <summary>
/// The player's side step away from the action's Target: the body slides to the strafe side.
/// </summary>
public class AnimStateDodgePlayer : AnimStateDodge
{
    public AnimStateDodgePlayer(Animation anims, AgentHuman owner, SageLibrary_GameController sage)
        : base(anims, owner, sage)
    {
    }

    protected override void Move(Vector3 side)
    {
        Owner.BlackBoard.MoveDir = side;
        Owner.BlackBoard.Speed = Owner.BlackBoard.BaseSetup.RollDistance / DodgeDuration;
        AudioManager.Instance.PlaySound(SoundIds.Dodge);
    }

    protected override void Stop()
    {
        Owner.BlackBoard.MoveDir = Vector3.zero;
        Owner.BlackBoard.Speed = 0f;
    }
}
