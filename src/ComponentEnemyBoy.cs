/*
 * Melee boy enemy that can also flee. Start adds eye sensors, actions including RunAway and Run,
 * and goals including RunAway, then calls InitializeGOAP after everything is registered. Its
 * UpdateCombatSetting replaces the base logic, so rage and dodge are not changed by this
 * component.
 */
using UnityEngine;
public class ComponentEnemyBoy : ComponentEnemy
{

    void Start()
    {
        base.Start();

        Owner.SensorsComponent.AddSensor(E_SensorType.EyesAi, true);

        Owner.AddGOAPAction(E_GOAPAction.Goto);
        Owner.AddGOAPAction(E_GOAPAction.RunAway);
        Owner.AddGOAPAction(E_GOAPAction.FireAI);
        Owner.AddGOAPAction(E_GOAPAction.LookatTarget);
        Owner.AddGOAPAction(E_GOAPAction.CheckLostEnemy);
        Owner.AddGOAPAction(E_GOAPAction.CheckEvent);
        Owner.AddGOAPAction(E_GOAPAction.PlayAnim);
        Owner.AddGOAPAction(E_GOAPAction.Patrol);


        Owner.AddGOAPAction(E_GOAPAction.Chase);
        Owner.AddGOAPAction(E_GOAPAction.SlingAI);
        Owner.AddGOAPAction(E_GOAPAction.Run);

        Owner.AddGOAPGoal(E_GOAPGoals.KillTarget);
        Owner.AddGOAPGoal(E_GOAPGoals.LookAtTarget);
        Owner.AddGOAPGoal(E_GOAPGoals.CheckEvent);
        Owner.AddGOAPGoal(E_GOAPGoals.SpawnAction);
        Owner.AddGOAPGoal(E_GOAPGoals.Chase);

        Owner.AddGOAPGoal(E_GOAPGoals.RunAway);
        Owner.InitializeGOAP();
    }
    /// <summary>
    /// Does no rage or dodge updates; only sets fear below 30 health in Normal mode.
    /// </summary>
    protected override void UpdateCombatSetting()
    {
        if (AppManager.Instance.ModeManager.ModeType == E_GameMode.Normal)
        {
            if (Owner.BlackBoard.EnemyType == E_EnemyType.BullyBoy)
            {
                // The Fear != 100 test writes Fear only once, on the first frame health drops
                // below 30. A Health of exactly 30 does not trigger it.
                if (Owner.BlackBoard.Health < 30 && Owner.BlackBoard.Fear != 100)
                {
                    Owner.BlackBoard.Fear = 100;
                }
            }
        }
    }
}
