/*
 * Runs the player's kiss with the current melee target: OnActivate locks the player's movement and
 * view input, flags the target and starts its kiss AI, snaps it in front of the player facing
 * them, and sets a 2.5 s deadline; Update releases at the deadline, and OnDeactivate restores
 * input, ends the target's AI and resets its like value and flag.
 */
using UnityEngine;

public class AnimStateKiss : AnimState
{
    private AgentActionKiss Action;
    private float EndOfStateTime;
    private AgentHuman Target;

    public AnimStateKiss(UnityEngine.Animation anims, AgentHuman owner, SageLibrary_GameController sage)
        : base(anims, owner, sage)
    {
    }

    public override void OnActivate(AgentAction action)
    {
        base.OnActivate(action);
        AudioManager.Instance.PlayKiss();
        Action = (action as AgentActionKiss);
        Sage.Trigger_Kiss();
        Owner.PlayerComponent.Controls.Move.Enabled = false;
        Owner.PlayerComponent.Controls.View.Enabled = false;
        Target = Owner.BlackBoard.Desires.MeleeTarget;
        Target.BlackBoard.IsKiss = true;
        Target.StartKissAI();
        // The target is placed 0.7 units ahead of the player and 0.2 units to the player's left,
        // and its desired rotation is then aimed back along the line to the player.
        Owner.BlackBoard.Desires.MeleeTarget.Transform.position = Owner.Transform.position + Owner.Transform.forward * 0.7f + Owner.Transform.right * -0.2f;
        Vector3 forward = Owner.Transform.position - Owner.BlackBoard.Desires.MeleeTarget.Transform.position;
        forward.Normalize();
        Owner.BlackBoard.Desires.MeleeTarget.BlackBoard.Desires.Rotation.SetLookRotation(forward);
        EndOfStateTime = Time.timeSinceLevelLoad + 2.5f;
    }

    public override void OnDeactivate()
    {
        Debug.Log("END Anim Kiss");
        base.OnDeactivate();
        if (Action != null)
        {
            Action.SetSuccess();
            Action = null;
        }
        Owner.PlayerComponent.Controls.Move.Enabled = true;
        Owner.PlayerComponent.Controls.View.Enabled = true;
        Target.EndKissAI();
        Target.BlackBoard.SetLike(0f);
        Target.BlackBoard.IsKiss = false;
    }

    public override void Reset()
    {
        base.Reset();
    }

    public override void Update()
    {
        if (EndOfStateTime < Time.timeSinceLevelLoad)
        {
            Release();
        }
    }

    public override bool HandleNewAction(AgentAction action)
    {
        return false;
    }
}
