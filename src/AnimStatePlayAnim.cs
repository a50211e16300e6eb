/*
 * Keeps an idle enemy playing ambient animations chosen by its spawn point: Initialize freezes
 * physics and navigation, OnActivate faces the spawn point's forward and fires an animation, and
 * Update repeats this every 4 to 7 seconds. Hits are handled in place by firing injury or side-hit
 * triggers; Reset succeeds the held action and OnDeactivate restores physics.
 */
using UnityEngine;

public class AnimStatePlayAnim : AnimState
{
    private AgentAction Action;

    private float timeToPlay;

    public AnimStatePlayAnim(UnityEngine.Animation anims, AgentHuman owner, SageLibrary_GameController sage)
        : base(anims, owner, sage)
    {
    }

    public override bool HandleNewAction(AgentAction action)
    {
        // A second PlayAnim action while one is held is failed, but execution continues and the
        // method still returns false for it.
        if (action is AgentActionPlayAnim && Action != null)
        {
            action.SetFailed();
        }
        #region Hit
        if (action is AgentActionInjury)
        {
            action.SetSuccess();
            Sage.TriggerInjury();
            return true;
        }

        if (action is AgentActionAIHit)
        {
            // A hit sets the timer to 3, so the next ambient animation waits 3 seconds after the
            // hit.
            timeToPlay = 3;
            action.SetSuccess();
            if ((action as AgentActionAIHit).Type == E_AIHit.LEFT)
            {
                Sage.Trigger_HitLeft();
            }
            else
            {
                Sage.Trigger_HitRight();
            }
            return true;
        }
        #endregion
        return false;
    }

    protected override void Initialize(AgentAction action)
    {
        base.Initialize(action);
        Action = action;
        Owner.Rigidbody.isKinematic = true;
        Owner.NavMeshAgent.speed = 0f;
        Sage.speed = 0f;
    }

    public override void OnActivate(AgentAction action)
    {
        base.OnActivate(action);
        Play();
    }

    private void Play()
    {
        timeToPlay = UnityEngine.Random.Range(4f, 7f);
        Owner.BlackBoard.Desires.Rotation.SetLookRotation(Owner.BlackBoard.SpawnPointEnemy.transform.forward);
        // Spawn types other than Leisure, B and D get a new timer but no trigger.
        if (Owner.BlackBoard.SpawnPointEnemy.InitType == SpawnPointEnemy.E_InitType.TypeLeisure)
        {
            Sage.Trigger_BasketThrow();
        }
        else if (Owner.BlackBoard.SpawnPointEnemy.InitType == SpawnPointEnemy.E_InitType.TypeB)
        {
            // Random.Range with int bounds excludes the maximum, so index is 0 or 1 with equal
            // chance.
            int index = Random.Range(0, 2);
            if (index == 0)
            {
                Sage.Trigger_Talk();
            }
            else
            {
                Sage.Trigger_Happy();
            }
        }
        else if (Owner.BlackBoard.SpawnPointEnemy.InitType == SpawnPointEnemy.E_InitType.TypeD)
        {
            Sage.Trigger_Threat();
        }
    }

    public override void OnDeactivate()
    {
        base.OnDeactivate();
        Owner.Rigidbody.isKinematic = false;
    }

    public override void Reset()
    {
        Action.SetSuccess();
        Action = null;
        base.Reset();
    }

    public override void Update()
    {
        timeToPlay -= Time.deltaTime;
        if (timeToPlay < 0)
        {
            Play();
        }
    }
}
