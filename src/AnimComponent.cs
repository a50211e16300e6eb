using UnityEngine;

/// <summary>
/// Owns the character's animation FSM (player, police or enemy set), hands it every action added
/// to the blackboard and updates it each frame.
/// </summary>
[RequireComponent(typeof(SageLibrary_GameController))]
public class AnimComponent : MonoBehaviour
{
    private AgentHuman Owner;
    private SageLibrary_GameController Sage;
    private AnimFSM FSM;

    void Start()
    {
        Owner = GetComponent<AgentHuman>();
        Sage = GetComponent<SageLibrary_GameController>();

        if (GetComponent<ComponentPlayer>() != null)
        {
            FSM = new AnimFSMPlayer(Sage.animationTarget, Owner, Sage);
        }
        else if (GetComponent<ComponentEnemyPolice>() != null)
        {
            FSM = new AnimFSMPolice(Sage.animationTarget, Owner, Sage);
        }
        else
        {
            FSM = new AnimFSMEnemy(Sage.animationTarget, Owner, Sage);
        }
        FSM.Initialize();

        Owner.BlackBoard.ActionHandler += HandleAction;
    }

    void Update()
    {
        FSM.UpdateAnimStates();
    }

    public void HandleAction(AgentAction action)
    {
        FSM.DoAction(action);
    }

    public void Reset()
    {
        FSM.Reset();
    }

    /// <summary>
    /// The kissed NPC plays its side of the kiss.
    /// </summary>
    public void StartKiss()
    {
        Sage.Trigger_Kiss();
    }

    public void StopAimAttack()
    {
        Sage.StopAimAttack();
    }

    public void StopSling()
    {
        if (Sage.Is_UseSlingSM_Active())
        {
            Sage.Stop_UseSlingSM(0.2f);
        }
    }
}
