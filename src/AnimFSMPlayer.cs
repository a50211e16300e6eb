/*
 * Builds the player's animation state machine: Initialize maps each player action type, including
 * Move, Basketball, DodgePlayer and Kiss, to its AnimState, makes Idle the default and then runs
 * the base initialisation.
 */
using UnityEngine;

public class AnimFSMPlayer : AnimFSM
{
    public AnimFSMPlayer(Animation anims, AgentHuman owner, SageLibrary_GameController sage)
        : base(anims, owner, sage)
	{

	}

    public override void Initialize()
    {
        // Move is the player's locomotion state; unlike the enemy table there is no Goto, Run or
        // Chase entry here.
        AnimStates.Add(AgentActionFactory.E_Type.Move, new AnimStateMove(AnimEngine, Owner, Sage));
        AnimStates.Add(AgentActionFactory.E_Type.Idle, new AnimStateIdle(AnimEngine, Owner, Sage));
        AnimStates.Add(AgentActionFactory.E_Type.Jump, new AnimStateJump(AnimEngine, Owner, Sage));
        AnimStates.Add(AgentActionFactory.E_Type.Basketball, new AnimStateBasketball(AnimEngine, Owner, Sage));
        AnimStates.Add(AgentActionFactory.E_Type.WeaponChange, new AnimStateWeaponChange(AnimEngine, Owner, Sage));
        AnimStates.Add(AgentActionFactory.E_Type.Death, new AnimStateDeath(AnimEngine, Owner, Sage));
        AnimStates.Add(AgentActionFactory.E_Type.DodgePlayer, new AnimStateDodgePlayer(AnimEngine, Owner, Sage));
        AnimStates.Add(AgentActionFactory.E_Type.Kiss, new AnimStateKiss(AnimEngine, Owner, Sage));

        DefaultAnimState = AnimStates[AgentActionFactory.E_Type.Idle];

        base.Initialize();
    }
}
