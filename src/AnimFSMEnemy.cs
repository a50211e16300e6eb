/*
 * Builds the enemy agent's animation state machine: Initialize registers one AnimState per action
 * type the enemy can receive, each built with the same animation engine, owner and controller,
 * then makes Idle the default state before handing off to the base class.
 */
using UnityEngine;

public class AnimFSMEnemy : AnimFSM
{
    public AnimFSMEnemy(Animation anims, AgentHuman owner, SageLibrary_GameController sage)
        : base(anims, owner, sage)
	{
       
	}

    public override void Initialize()
    {
        AnimStates.Add(AgentActionFactory.E_Type.Idle, new AnimStateIdle(AnimEngine, Owner, Sage));
        AnimStates.Add(AgentActionFactory.E_Type.Goto, new AnimStateGoTo(AnimEngine, Owner, Sage));
        AnimStates.Add(AgentActionFactory.E_Type.Jump, new AnimStateJump(AnimEngine, Owner, Sage));
        AnimStates.Add(AgentActionFactory.E_Type.PlayAnim, new AnimStatePlayAnim(AnimEngine, Owner, Sage));
        AnimStates.Add(AgentActionFactory.E_Type.Run, new AnimStateRun(AnimEngine, Owner, Sage));
        AnimStates.Add(AgentActionFactory.E_Type.WeaponChange, new AnimStateWeaponChange(AnimEngine, Owner, Sage));
        AnimStates.Add(AgentActionFactory.E_Type.Chase, new AnimStateChase(AnimEngine, Owner, Sage));
        // The DodgeStrafe action is served by AnimStateDodge, not by the player's
        // AnimStateDodgePlayer.
        AnimStates.Add(AgentActionFactory.E_Type.DodgeStrafe, new AnimStateDodge(AnimEngine, Owner, Sage));
        AnimStates.Add(AgentActionFactory.E_Type.Defense, new AnimStateDefense(AnimEngine, Owner, Sage));
        AnimStates.Add(AgentActionFactory.E_Type.Death, new AnimStateDeath(AnimEngine, Owner, Sage));
        AnimStates.Add(AgentActionFactory.E_Type.FireAI, new AnimStateFireAI(AnimEngine, Owner, Sage));

        // The default is set before base.Initialize, which runs last, after the table and default
        // are filled in.
        DefaultAnimState = AnimStates[AgentActionFactory.E_Type.Idle];

        base.Initialize();
    }
}
