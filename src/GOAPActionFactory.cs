/*
 * Maps each planner action kind to a new instance bound to the given owner, initialises it and
 * returns it. Nothing is pooled: each call builds a fresh object. Kinds without a case here log an
 * error and yield null, so a caller that stores the result can receive null.
 */
using UnityEngine;

/// <summary>
/// Factory to create all GOAPActions stored in AiComponent
/// </summary>
class GOAPActionFactory
{
	/// <summary>
    /// Create the action
    /// </summary>
    /// <param name="type"></param>
    /// <param name="owner"></param>
    /// <returns></returns>
    public static GOAPAction Create(E_GOAPAction type,AgentHuman owner)
    {
		GOAPAction action;
        // Each case hands the owner to the constructor, so the new action belongs to that one
        // agent.
        switch(type)
        {
		case E_GOAPAction.Move:
			action =  new GOAPActionMove(owner);
			break;
		case E_GOAPAction.Goto:
            action =  new GOAPActionGoTo(owner);
			break;
		case E_GOAPAction.Patrol:
            action =  new GOAPActionPatrol(owner);
			break;
		case E_GOAPAction.Jump:
            action =  new GOAPActionJump(owner);
			break;
		case E_GOAPAction.PlayAnim:
             action =   new GOAPActionPlayAnim(owner);
			break;
		case E_GOAPAction.CheckEvent:
             action =   new GOAPActionCheckEvent(owner);
			break;
		case E_GOAPAction.CheckLostEnemy:
             action =   new GOAPActionCheckLostEnemy(owner);
			break;
		case E_GOAPAction.Run:
             action =  new GOAPActionRun(owner);
			break;
		case E_GOAPAction.WeaponChange:
             action =  new GOAPActionWeaponChange(owner);
			break;
		case E_GOAPAction.FireAI:
            action =   new GOAPActionFireAI(owner);
			break;
		case E_GOAPAction.LookatTarget:
             action =  new GOAPActionLookAtTarget(owner);
			break;
		case E_GOAPAction.Chase:
             action =  new GOAPActionChase(owner);
			break;
        case E_GOAPAction.ThrowAI:
             action = new GOAPActionThrowAI(owner);
            break;
		case E_GOAPAction.DodgeStrafe:
             action =  new GOAPActionDodgeStrafe(owner);
			break;
		case E_GOAPAction.RunAway:
             action =  new GOAPActionRunAway(owner);
			break;
		case E_GOAPAction.SlingAI:
             action =  new GOAPActionSlingAI(owner);
			break;
		case E_GOAPAction.Defense:
             action =  new GOAPActionDefense(owner);
			break;
		case E_GOAPAction.DodgePlayer:
             action =  new GOAPActionDodgePlayer(owner);
			break;
        case E_GOAPAction.Kiss:
             action = new GOAPActionKiss(owner);
            break;
		default:
			// The message names the unhandled kind, which helps trace a value added to
			// E_GOAPAction without a case here.
			Debug.LogError("GOAPActionFactory -  unknow state " + type);
			return null;
		}
		// Initialisation runs only after a case has built the action, never on the null path.
		action.InitAction();
		return action;
    }
}
