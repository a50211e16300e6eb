/*
 * Pools agent action objects, one pool per action type. Create hands out a pooled instance of the
 * requested type or builds a new one, and always resets and activates it. Return marks an action
 * unused and files it back under its own Type. The pools are one queue per E_Type value in a
 * static array, built once by the static constructor, shared by every caller and emptied by Clear.
 */
using UnityEngine;
using Sage;
using System.Collections;

public static class AgentActionFactory
{
    /// <summary>
    /// Count is not an action: it marks how many real types there are and sizes the pool array, so
    /// a new type goes before it and needs its own case in Create.
    /// </summary>
    public enum E_Type
    {
        Idle,
        Move,
        Goto,
        Attack,
        Jump,
        Injury,
        PlayAnim,
        Death,
        TransferTask,
        Rest,
        Run,
        WeaponChange,
        Chase,
        DodgeStrafe,
		Basketball,
		BasketThrow,
		AimViewEnter,
		AimViewLeave,
		Defense,
		FireAI,
		DodgePlayer,
		InjuryFake,
        AIHit,
        Greet,
        Kiss,
        Provoke,
        Threat,
        Afraid,
        Gift,
        Start,
        Count
    };

    /// <summary>
    /// Builds one empty queue per type from Idle up to, but not including, Count; Create, Return
    /// and Clear all index this array by the enum's integer value.
    /// </summary>
    static AgentActionFactory()
    {
        m_UnusedActions = new Queue<AgentAction>[(int)E_Type.Count];
        for (E_Type type = E_Type.Idle; type < E_Type.Count; ++type)
        {
            m_UnusedActions[(int)type] = new Queue<AgentAction>();
        }
    }

    /// <summary>
    /// Create an Action
    /// </summary>
    /// <param name="type">Type of action</param>
    /// <returns>the action created</returns>
    public static AgentAction Create(E_Type type)
    {
        int i = (int)type;
        AgentAction action;
        // A pooled instance is reused first; only when that type's queue is empty does the switch
        // below run, as the else branch, to build a new one.
        if (m_UnusedActions[i].Count > 0)
        {
            action = m_UnusedActions[i].Pop();
        }
        else
        
        switch (type)
        {
            case E_Type.Idle:
                action = new AgentActionIdle();
                break;
            case E_Type.Move:
                action = new AgentActionMove();
                break;
            case E_Type.Jump:
                action = new AgentActionJump();
                break;
            case E_Type.Goto:
                action = new AgentActionGoTo();
                break;
            case E_Type.Attack:
                action = new AgentActionAttack();
                break;
            case E_Type.PlayAnim:
                action = new AgentActionPlayAnim();
                break;
            case E_Type.Injury:
                action = new AgentActionInjury();
                break;
            case E_Type.Death:
                action = new AgentActionDeath();
                break;
            case E_Type.TransferTask:
                action = new AgentActionTransferTask();
                break;
            case E_Type.Rest:
                action = new AgentActionRest();
                break;
            case E_Type.Run:
                action = new AgentActionRun();
                break;
            case E_Type.WeaponChange:
                action = new AgentActionWeaponChange();
                break;
            case E_Type.Chase:
                action = new AgentActionChase();
                break;
            case E_Type.DodgeStrafe:
				action = new AgentActionDodgeStrafe();
                break;
			case E_Type.Basketball:
				action = new AgentActionBasketball();
				break;
			case E_Type.BasketThrow:
				action = new AgentActionBasketThrow();
				break;
			case E_Type.AimViewEnter:
				action = new AgentActionAimViewEnter();
				break;
			case E_Type.AimViewLeave:
				action = new AgentActionAimViewLeave();
				break;
			case E_Type.Defense:
				action = new AgentActionDefense();
				break;
			case E_Type.FireAI:
				action = new AgentActionFireAI();
				break;
			case E_Type.DodgePlayer:
				action = new AgentActionDodgePlayer();
				break;
			case E_Type.InjuryFake:
				action = new AgentActionInjuryFake();
				break;
            case E_Type.AIHit:
                action = new AgentActionAIHit();
                break;
            case E_Type.Greet:
                action = new AgentActionGreet();
                break;
            case E_Type.Kiss:
                action = new AgentActionKiss();
                break;
            case E_Type.Provoke:
                action = new AgentActionProvoke();
                break;
            case E_Type.Threat:
                action = new AgentActionThreat();
                break;
            case E_Type.Afraid:
                action = new AgentActionAfraid();
                break;
            case E_Type.Gift:
                action = new AgentActionGift();
                break;
            case E_Type.Start:
                action = new AgentActionStart();
                break;
            // A value with no case logs an error and returns null, so Reset and SetActive are not
            // called for it.
            default:
                Debug.LogError("no AgentAction to create");
                return null;
        }
        // Both reused and new actions are reset and activated here, so a pooled action starts from
        // the same state as a fresh one.
        action.Reset();
        action.SetActive();
        return action;
    }

    /// <summary>
    /// Return an action to factory
    /// </summary>
    /// <param name="action">the action to return</param>
    public static void Return(AgentAction action)
    {
        // The action is marked unused before pooling and is filed by its own Type, so the next
        // Create of that type returns this same object.
        action.SetUnused();
        m_UnusedActions[(int)action.Type].Push(action);
    }

    /// <summary>
    /// Clear the action in factory
    /// </summary>
    public static void Clear()
    {
        // Empties each pool but keeps the queues, so Create still works afterwards and simply
        // builds new actions.
        for (E_Type type = E_Type.Idle; type < E_Type.Count; ++type)
        {
            m_UnusedActions[(int)type].Clear();
        }
    }
    #region Member Variate
    /// <summary>
    /// Factory used
    /// </summary>
    private static Queue<AgentAction>[] m_UnusedActions;
    #endregion
}
