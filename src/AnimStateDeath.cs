using UnityEngine;

/// <summary>
/// Plays the death and hands the agent to SetDeath (the NPC goes back to the pool, the player's
/// mission fails or the level reloads). Only a registered action, such as Idle after a revival,
/// leaves it.
/// </summary>
public class AnimStateDeath : AnimState
{
    public AnimStateDeath(Animation anims, AgentHuman owner, SageLibrary_GameController sage)
        : base(anims, owner, sage)
    {
    }

    protected override void Initialize(AgentAction action)
    {
        base.Initialize(action);
        action.SetSuccess();
        Sage.speed = 0f;
        Sage.Trigger_Death();
        Owner.SetDeath();
    }
}
