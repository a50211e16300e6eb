/*
 * Ranged enemy setup. Awake adds reconnaissance data on top of the base behaviour. Start registers
 * eye and position sensors and a set of GOAP actions and goals, including throwing and keeping
 * combat range, and only then calls InitializeGOAP. Its UpdateCombatSetting replaces the base rage
 * and dodge updates with a periodic choice of attack type.
 */
using UnityEngine;
public class ComponentEnemyArrow : ComponentEnemy
{

    void Awake()
    {
        base.Awake();
        Owner.BlackBoard.AiRecon = new AiRecon(Owner, 8, 5.0f);
    }

    void Start()
    {
        base.Start();

        Owner.SensorsComponent.AddSensor(E_SensorType.EyesAi, true);

        Owner.SensorsComponent.AddSensor(E_SensorType.Positions, true);

        Owner.AddGOAPAction(E_GOAPAction.Goto);
        Owner.AddGOAPAction(E_GOAPAction.ThrowAI);
        Owner.AddGOAPAction(E_GOAPAction.FireAI);
        Owner.AddGOAPAction(E_GOAPAction.LookatTarget);
        Owner.AddGOAPAction(E_GOAPAction.CheckLostEnemy);
        Owner.AddGOAPAction(E_GOAPAction.CheckEvent);
        Owner.AddGOAPAction(E_GOAPAction.PlayAnim);
        Owner.AddGOAPAction(E_GOAPAction.Patrol);
        Owner.AddGOAPAction(E_GOAPAction.Chase);
        Owner.AddGOAPAction(E_GOAPAction.SlingAI);

        Owner.AddGOAPGoal(E_GOAPGoals.KillTarget);
        Owner.AddGOAPGoal(E_GOAPGoals.LookAtTarget);
        Owner.AddGOAPGoal(E_GOAPGoals.CheckEvent);
        Owner.AddGOAPGoal(E_GOAPGoals.SpawnAction);
        Owner.AddGOAPGoal(E_GOAPGoals.Chase);
        Owner.AddGOAPGoal(E_GOAPGoals.KeepCombatRange);
        
        // Called last so that the planner starts with every action and goal registered above.
        Owner.InitializeGOAP();

    }
    protected override void UpdateCombatSetting()
    {
        timeDis += Time.deltaTime;
        // Every 3 s: more than 5 units from the player means remote attacks, unless protect mode
        // is on, in which case the previous type stays. At 5 units or closer it always means
        // melee.
        if (timeDis > 3)
        {
            timeDis = 0;

            if (Vector3.Distance(Owner.Transform.position, Player.Instance.Owner.Transform.position) > 5)
            {
                if (AppManager.Instance.ModeManager.IsProtect == false)
                {
                    Owner.BlackBoard.AttackType = E_AIAttackType.Remote;
                }
            }
            else
            {
                Owner.BlackBoard.AttackType = E_AIAttackType.Melee;
            }
        }
        if (AppManager.Instance.ModeManager.ModeType == E_GameMode.Normal)
        {
            if (Owner.BlackBoard.EnemyType == E_EnemyType.BullyGirl || Owner.BlackBoard.EnemyType == E_EnemyType.SportGirl)
            {
                // In Normal mode these girls switch to full fear below 30 health.
                if (Owner.BlackBoard.Health < 30 && Owner.BlackBoard.Fear != 100)
                {
                    Owner.BlackBoard.Fear = 100;
                }
            }
        }
    }
    float timeDis;
}
