/*
 * Police enemy. Beyond the shared enemy behaviour, it recycles itself by distance, reports
 * sightings of the player to the crime manager, and reacts whenever the global crime level
 * changes. Update compares CrimeNum with the level stored on the previous frame. Activate resets
 * that stored level to -1, so the first frame after spawning always counts as a change.
 */
using UnityEngine;
public class ComponentEnemyPolice : ComponentEnemy
{
    void Awake()
    {
        base.Awake();
        Owner.BlackBoard.AiRecon = new AiRecon(Owner, 8, 5.0f);
    }

    int preCrimeLevel = 0;
    float policeTime;
    bool seePlayer;
    void Start()
    {
        Owner.SensorsComponent.AddSensor(E_SensorType.EyesAi, true);

        Owner.SensorsComponent.AddSensor(E_SensorType.Positions, true);

        Owner.AddGOAPAction(E_GOAPAction.Goto);
        Owner.AddGOAPAction(E_GOAPAction.RunAway);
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

        Owner.InitializeGOAP();
    }
    void Update()
    {
        base.Update();
        policeTime += Time.deltaTime;
        // Every 3 s, the officer is recycled beyond 60 units when the player's IsHumanFoward test
        // passes for it, and beyond 50 otherwise. Unlike the base check, always-alive spawns and
        // running agents are not exempt.
        if (policeTime > 3)
        {
            policeTime = 0;

            if (Player.Instance.Owner.IsHumanFoward(Owner.Position, 60))
            {
                if (Vector3.Distance(Player.Instance.Owner.Transform.position, Owner.Transform.position) > 60)
                {
                    ReturnAgent();
                }
            }

            else if (Vector3.Distance(Player.Instance.Owner.Transform.position, Owner.Transform.position) > 50)
            {
                ReturnAgent();
            }
        }

        seePlayer = Owner.WorldState.GetWSProperty(E_PropKey.SeeEnemy).GetBool();
        if (seePlayer)
        {
            // Only ever sets SeePlayer to true; nothing in this method clears it.
            AppManager.Instance.CrimeManager.SeePlayer = true;
        }


        if (AppManager.Instance.CrimeManager.CrimeNum != preCrimeLevel)
        {
            // Levels 1, 2 and 3 behave alike: boy types shout, and a PoliceAlarm fact about the
            // player goes into memory. Dropping to 0 calls UpdateCombatSetting(null) on the
            // blackboard instead, and any other level does nothing.
            if (AppManager.Instance.CrimeManager.CrimeNum == 1 || AppManager.Instance.CrimeManager.CrimeNum == 2)
            {
                if (Utils.IsBoy(Owner.BlackBoard.EnemyType))
                {
                    AudioManager.Instance.PlaySound(SoundIds.Hey);
                }

                Owner.AddFactToMemory(E_EventTypes.PoliceAlarm, Player.Instance.Owner, 3.0f, 0.1f);
            }
            else if (AppManager.Instance.CrimeManager.CrimeNum == 3)
            {
                if (Utils.IsBoy(Owner.BlackBoard.EnemyType))
                {
                    AudioManager.Instance.PlaySound(SoundIds.Hey);
                }
                Owner.AddFactToMemory(E_EventTypes.PoliceAlarm, Player.Instance.Owner, 3.0f, 0.1f);
            }
            else if (AppManager.Instance.CrimeManager.CrimeNum == 0)
            {
                Owner.BlackBoard.UpdateCombatSetting(null);
            }
        }

        preCrimeLevel = AppManager.Instance.CrimeManager.CrimeNum;
    }

    protected void Activate(SpawnPoint spawn)
    {
        base.Activate(spawn);
        preCrimeLevel = -1;
    }
}
