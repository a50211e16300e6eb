/*
 * Enemy setup with the widest action and goal set, adding DodgeStrafe, Defense and KeepCombatRange
 * to the usual combat list before InitializeGOAP. Its UpdateCombatSetting gives the RichBoss type
 * rage, dodge and defense updates together. Every other type is left to the base rage and dodge
 * logic.
 */
using System;
using UnityEngine;
public class ComponentEnemyTest : ComponentEnemy
{

    void Start()
    {
        base.Start();

        Owner.SensorsComponent.AddSensor(E_SensorType.EyesAi, true);
        Owner.AddGOAPAction(E_GOAPAction.Goto);
        Owner.AddGOAPAction(E_GOAPAction.FireAI);
        Owner.AddGOAPAction(E_GOAPAction.LookatTarget);
        Owner.AddGOAPAction(E_GOAPAction.CheckLostEnemy);
        Owner.AddGOAPAction(E_GOAPAction.CheckEvent);
        Owner.AddGOAPAction(E_GOAPAction.PlayAnim);
        Owner.AddGOAPAction(E_GOAPAction.Patrol);
        Owner.AddGOAPAction(E_GOAPAction.Chase);
        Owner.AddGOAPAction(E_GOAPAction.DodgeStrafe);
        Owner.AddGOAPAction(E_GOAPAction.SlingAI);
        Owner.AddGOAPAction(E_GOAPAction.Defense);
        Owner.AddGOAPAction(E_GOAPAction.Run);

        Owner.AddGOAPGoal(E_GOAPGoals.KillTarget);
        Owner.AddGOAPGoal(E_GOAPGoals.LookAtTarget);
        Owner.AddGOAPGoal(E_GOAPGoals.CheckEvent);
        Owner.AddGOAPGoal(E_GOAPGoals.SpawnAction);
        Owner.AddGOAPGoal(E_GOAPGoals.Chase);
        Owner.AddGOAPGoal(E_GOAPGoals.Dodge);
        Owner.AddGOAPGoal(E_GOAPGoals.Defense);
        Owner.AddGOAPGoal(E_GOAPGoals.KeepCombatRange);
        Owner.InitializeGOAP();
    }

    protected override void UpdateCombatSetting()
    {
        if (Owner.BlackBoard.EnemyType == E_EnemyType.RichBoss)
        {
            bool enemyVisible = Owner.WorldState.GetWSProperty(E_PropKey.SeeEnemy).GetBool();

            BlackBoard bb = Owner.BlackBoard;

            // Same rage rule as the base: a valid EnemyLost fact counts as visible, and rage falls
            // at half the rising rate.
            if (enemyVisible == false &&
                Owner.Memory.GetValidFact(E_EventTypes.EnemyLost) != null)
            {
                enemyVisible = true;
            }

            if (enemyVisible)
            {
                bb.SetRage(bb.Rage + bb.CombatSetup.RageModificator * Time.deltaTime);
            }
            else
            {
                bb.SetRage(bb.Rage - bb.CombatSetup.RageModificator * Time.deltaTime * 0.5f);
            }

            // Dodge and defense both key off the same EnemyLookingAtMe property, so a player
            // glance raises both at once, each at its own modifier per second. With modifiers 10
            // and 4, a 1 s glance adds 10 dodge and 4 defense.
            if (Owner.WorldState.GetWSProperty(E_PropKey.EnemyLookingAtMe).GetBool())
            {
                bb.SetDodge(bb.Dodge + bb.CombatSetup.DodgeModificator * Time.deltaTime);
            }
            else
            {
                bb.SetDodge(bb.Dodge - bb.CombatSetup.DodgeModificator * Time.deltaTime);
            }

            if (Owner.WorldState.GetWSProperty(E_PropKey.EnemyLookingAtMe).GetBool())
            {
                bb.SetDefense(bb.Defense + bb.CombatSetup.DefenseModificator * Time.deltaTime);
            }
            else
            {
                bb.SetDefense(bb.Defense - bb.CombatSetup.DefenseModificator * Time.deltaTime);
            }
        }
        else
        {
            base.UpdateCombatSetting();
        }
    }
}
