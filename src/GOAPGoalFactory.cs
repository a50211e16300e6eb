/*
 * Builds a new planner goal for one owner from its goal kind, runs the goal's initialisation and
 * returns it; unknown kinds log an error naming the kind and the owner, and return null.
 */
using UnityEngine;

/// <summary>
/// Factory to create all GOAPGoals stored in AiComponent
/// </summary>
class GOAPGoalFactory
{
	/// <summary>
	/// Create the goal
	/// </summary>
	/// <param name="type"></param>
	/// <param name="owner"></param>
	/// <returns></returns>
	public static GOAPGoal Create(E_GOAPGoals type, AgentHuman owner)
	{
		GOAPGoal goal;
		// As with actions, nothing is pooled here: each call constructs a separate goal tied to
		// the given owner.
		switch (type)
		{
		case E_GOAPGoals.Move:
			goal = new GOAPGoalMove(owner);
			break;
		case E_GOAPGoals.SpawnAction:
			goal = new GOAPGoalSpawnAction(owner);
			break;
		case E_GOAPGoals.Jump:
			goal = new GOAPGoalJump(owner);
			break;
		case E_GOAPGoals.CheckEvent:
			goal = new GOAPGoalCheckEvent(owner);
			break;
		case E_GOAPGoals.WeaponChange:
			goal = new GOAPGoalWeaponChange(owner);
			break;
		case E_GOAPGoals.KillTarget:
			goal = new GOAPGoalKillTarget(owner);
			break;
		case E_GOAPGoals.LookAtTarget:
			goal = new GOAPGoalLookAtTarget(owner);
			break;
		case E_GOAPGoals.RunAway:
			goal = new GOAPGoalRunAway(owner);
			break;
		case E_GOAPGoals.Chase:
			goal = new GOAPGoalChase(owner);
			break;
		case E_GOAPGoals.KeepCombatRange:
			goal = new GOAPGoalKeepCombatRange(owner);
			break;
		case E_GOAPGoals.Dodge:
			goal = new GOAPGoalDodge(owner);
			break;
		case E_GOAPGoals.Defense:
			goal = new GOAPGoalDefense(owner);
			break;
		case E_GOAPGoals.DodgePlayer:
			goal = new GOAPGoalDodgePlayer(owner);
			break;
        case E_GOAPGoals.Kiss:
            goal = new GOAPGoalKiss(owner);
            break;
		default:
			// The owner's name is included so the agent with the failing goal can be found.
			Debug.LogError("GOAPGoalFactory Unknow goal " + type + " for " + owner.name);
			return null;
		}
		// InitGoal is called once, right after construction and before the caller sees the goal.
		goal.InitGoal();
		return goal;
	}
}
