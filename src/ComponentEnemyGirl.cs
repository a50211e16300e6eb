/*
 * Girl enemy that never fights. Start adds eye sensors, only non-combat actions plus RunAway and
 * Run, and the CheckEvent, SpawnAction and RunAway goals before InitializeGOAP. Its
 * UpdateCombatSetting replaces the base rage and dodge handling.
 */
using UnityEngine;
public class ComponentEnemyGirl : ComponentEnemy
{

    void Start()
    {
        base.Start();
        Owner.SensorsComponent.AddSensor(E_SensorType.EyesAi, true);
        Owner.AddGOAPAction(E_GOAPAction.Goto);
        Owner.AddGOAPAction(E_GOAPAction.CheckEvent);
        Owner.AddGOAPAction(E_GOAPAction.PlayAnim);
        Owner.AddGOAPAction(E_GOAPAction.Patrol);
        Owner.AddGOAPAction(E_GOAPAction.SlingAI);
        Owner.AddGOAPAction(E_GOAPAction.RunAway);  // 女生只会逃跑
        Owner.AddGOAPAction(E_GOAPAction.Run);

        Owner.AddGOAPGoal(E_GOAPGoals.CheckEvent);
        Owner.AddGOAPGoal(E_GOAPGoals.SpawnAction);
        Owner.AddGOAPGoal(E_GOAPGoals.RunAway);
        Owner.InitializeGOAP();
    }
    /// <summary>
    /// SmartGirl takes full fear as soon as it loses any health in Normal mode.
    /// </summary>
    protected override void UpdateCombatSetting()
    {
        if (AppManager.Instance.ModeManager.ModeType == E_GameMode.Normal)
        {
            if (Owner.BlackBoard.EnemyType == E_EnemyType.SmartGirl)
            {
                // The Fear != 100 test means Fear is written only once; other girl types are left
                // untouched here.
                if (Owner.BlackBoard.Health < 100 && Owner.BlackBoard.Fear != 100)
                {
                    Owner.BlackBoard.Fear = 100;
                }
            }
        }
    }
}
