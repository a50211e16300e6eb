/*
 * Builds the police agent's animation state machine, registering idle, scripted animation,
 * navigation (Goto, Chase, TransferTask), death and AI fire states, with Idle as the default.
 */
using UnityEngine;

public class AnimFSMPolice : AnimFSM
{
    public AnimFSMPolice(Animation anims, AgentHuman owner, SageLibrary_GameController sage)
        : base(anims, owner, sage)
    {

    }

    public override void Initialize()
    {
        AnimStates.Add(AgentActionFactory.E_Type.Idle, new AnimStateIdle(AnimEngine, Owner, Sage));
        AnimStates.Add(AgentActionFactory.E_Type.Goto, new AnimStateGoTo(AnimEngine, Owner, Sage));
        AnimStates.Add(AgentActionFactory.E_Type.PlayAnim, new AnimStatePlayAnim(AnimEngine, Owner, Sage));
        AnimStates.Add(AgentActionFactory.E_Type.Chase, new AnimStateChase(AnimEngine, Owner, Sage));
        // Of the three state tables, only this one registers TransferTask, so only police agents
        // can run AnimStateTransferTask.
        AnimStates.Add(AgentActionFactory.E_Type.TransferTask, new AnimStateTransferTask(AnimEngine, Owner, Sage));
        AnimStates.Add(AgentActionFactory.E_Type.Death, new AnimStateDeath(AnimEngine, Owner, Sage));
        AnimStates.Add(AgentActionFactory.E_Type.FireAI, new AnimStateFireAI(AnimEngine, Owner, Sage));

        DefaultAnimState = AnimStates[AgentActionFactory.E_Type.Idle];
        base.Initialize();
    }
}
