/*
 * Plays a fixed-length jump: Initialize fires the jump trigger and sound and sets a 0.6 s
 * deadline, Update marks the blackboard as airborne after 0.1 s and releases the state at the
 * deadline, and OnDeactivate plays the landing sound, clears the flag and reports the action as
 * successful.
 */
using UnityEngine;

public class AnimStateJump : AnimState
{
    private AgentActionJump Action;
    private float EndOfStateTime;

    public AnimStateJump(UnityEngine.Animation anims, AgentHuman owner, SageLibrary_GameController sage)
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
        AudioManager.Instance.PlaySound(SoundIds.Fall);
        Owner.BlackBoard.IsJump = false;
        Action.SetSuccess();
        Action = null;
    }

    public override void Reset()
    {
        base.Reset();
    }

    public override void Update()
    {
        // JumpTime counts up from 0 each frame; at 60 fps, for example, it first exceeds 0.1 on
        // the seventh frame, which is when IsJump turns on.
        Action.JumpTime += Time.deltaTime;
        if (!Owner.BlackBoard.IsJump && Action.JumpTime > 0.1f)
        {
            Owner.BlackBoard.IsJump = true;
        }
        if (EndOfStateTime <= Time.timeSinceLevelLoad)
        {
            Release();
        }
    }

    public override bool HandleNewAction(AgentAction action)
    {
        return false;
    }

    protected override void Initialize(AgentAction action)
    {
        base.Initialize(action);
        Owner.BlackBoard.Desires.JumpSpeed = 3f;
        Action = (action as AgentActionJump);
        Action.JumpTime = 0f;
        EndOfStateTime = Time.timeSinceLevelLoad + 0.6f;
        Sage.speed = 0f;
        Sage.Trigger_Jump();
        AudioManager.Instance.PlaySound(SoundIds.Jump);
    }
}
