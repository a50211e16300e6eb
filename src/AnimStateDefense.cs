/*
 * Stops the agent, sets IsDefense and starts the Defense machine with the action that opened the
 * state. Update releases it once BlackBoard.Defense falls to 0 or below, and OnDeactivate then
 * clears IsDefense, stops the machine and marks that action succeeded. Other reactions go through
 * HandleReaction without leaving the guard.
 */
using UnityEngine;

/// <summary>
/// Holds the guard (Defense state machine, BlackBoard.IsDefense) while BlackBoard.Defense stays
/// above 0; a blocked hit plays on the guard.
/// </summary>
public class AnimStateDefense : AnimState
{
    private AgentAction Action;

    public AnimStateDefense(Animation anims, AgentHuman owner, SageLibrary_GameController sage)
        : base(anims, owner, sage)
    {
    }

    protected override void Initialize(AgentAction action)
    {
        base.Initialize(action);
        Action = action;
        Owner.BlackBoard.IsDefense = true;
        Owner.BlackBoard.Speed = 0f;
        Owner.NavMeshAgent.speed = 0f;
        Sage.SetSpeed();
        Sage.Start_DefenseSM(0.2f);
    }

    public override void OnDeactivate()
    {
        base.OnDeactivate();
        Owner.BlackBoard.IsDefense = false;
        Sage.Stop_DefenseSM(0.2f);
        Action.SetSuccess();
        Action = null;
    }

    public override void Update()
    {
        if (Owner.BlackBoard.Defense <= 0f)
        {
            Release();
        }
    }

    public override bool HandleNewAction(AgentAction action)
    {
        if (action is AgentActionInjuryFake)
        {
            Sage.Trigger_DefenseHit();
            action.SetSuccess();
            return true;
        }
        // A further Defense action while guarding succeeds at once and keeps this guard running.
        if (action is AgentActionDefense)
        {
            action.SetSuccess();
            return true;
        }
        return HandleReaction(action);
    }
}
