/*
 * Spawns enemy NPCs around the player on two timers while IsGen is set. Awake picks the spawn
 * points, with dorm scenes using a woman or man subset, and sets an active-agent cap from quality.
 * When MapRoot exists, Awake also builds one reusable random spawn point plus lists of map points
 * and patrol routes. Update triggers GenerateNpc, which queues fixed points in range for the
 * SpawnEnemies coroutine, and GenerateRd, which reconfigures the random point and spawns from it.
 * Entering a mode returns all agents and stops generation; move, stolen and collect starts and
 * normal init resume it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;

[AddComponentMenu("Game/Game Component Spawn Distance")]
public class GameComponentSpawnDistance : GameComponent
{
    [NonSerialized]
    public SpawnPointEnemy[] SpawnPoints;
    public GameObject SpawnPointRoot;
    public GameObject MapRoot;
    /// <summary>
    /// Starts above npcProduceTime (100 &gt; 5), so the first Update with IsGen true runs
    /// GenerateNpc at once.
    /// </summary>
    [NonSerialized]
    public float countProduceTime = 100f;
    [NonSerialized]
    public float npcProduceTime = 5;
    [NonSerialized]
    public List<SpawnPointEnemy> ProduceList = new List<SpawnPointEnemy>();

    [NonSerialized]
    public float rdProduceTime = 4f;
    [NonSerialized]
    public float countRdProduceTime;
    /// <summary>
    /// Set in Awake only for SCHOOL or GROUND scenes at High or Medium quality, and only when
    /// MapRoot is assigned.
    /// </summary>
    private bool IsRandomAI = false;
    private bool IsGen = true;
    private  List<GameObject> pointList;
    private  List<GameObject> routeList;
    /// <summary>
    /// A single SpawnPointEnemy reused for every random spawn; GenerateRd overwrites its position,
    /// type and patrol data on each call.
    /// </summary>
    private  SpawnPointEnemy SpawnRandom;
    /// <summary>
    /// Spawning stops only once active agents exceed this, so a check at exactly NpcAll still
    /// spawns one more. Any quality outside the four cases leaves it at 0.
    /// </summary>
    private int NpcAll;
    private float dis;

    void Awake()
    {
        // Unity calls this class's Awake, which hides the base one, so the base must be invoked
        // here to set Manager and register the scene handler.
        base.Awake();

        if (Application.loadedLevel == (int)E_SceneType.DORM)
        {
            if (AppManager.Instance.isWoman)
            {
                SpawnPoints = SpawnPointRoot.transform.Find("WomanDorm").GetComponentsInChildren<SpawnPointEnemy>();
            }
            else
            {
                SpawnPoints = SpawnPointRoot.transform.Find("ManDorm").GetComponentsInChildren<SpawnPointEnemy>();
            }
        }
        else
        {
            SpawnPoints = SpawnPointRoot.GetComponentsInChildren<SpawnPointEnemy>();
        }

        switch (QualityManager.CurrentQuality)
        {
            case Quality.Worst:
                NpcAll = 5;
                break;
            case Quality.Low:
                NpcAll = 8;
                break;
            case Quality.Medium:
                NpcAll = 15;
                break;
            case Quality.High:
                NpcAll = 20;
                break;
        }

        if (MapRoot != null)
        {
            if (Application.loadedLevel == (int)E_SceneType.SCHOOL || Application.loadedLevel == (int)E_SceneType.GROUND)
            {
                if (QualityManager.CurrentQuality == Quality.High ||
                    QualityManager.CurrentQuality == Quality.Medium)
                {
                    IsRandomAI = true;
                }
            }
            GameObject randomSpawnObj = new GameObject("RandomSpawn");
            SpawnRandom = randomSpawnObj.AddComponent<SpawnPointEnemy>();
            SpawnRandom.PatrolPoints = new List<GameObject>();

            pointList = new List<GameObject>();
            routeList = new List<GameObject>();
            // Children of MapRoot named Route are patrol routes, whose own children are waypoints;
            // every other child adds its children as Goto destinations.
            for (int i = 0; i < MapRoot.transform.childCount;++i )
            {
                Transform root = MapRoot.transform.GetChild(i);
                if (root.name == "Route")
                {
                    for (int j = 0; j < root.childCount; ++j)
                    {
                        routeList.Add(root.GetChild(j).gameObject);
                    }
                    continue;
                }
                else
                {
                    for (int j = 0; j < root.childCount; ++j)
                    {
                        pointList.Add(root.GetChild(j).gameObject);
                    }
                }
            }
        };
    }

    public override void HandleModeScene(GameMode mode)
    {

    }

    public override void HandleModeLeave(GameMode mode)
    {
    }

    /// <summary>
    /// Stops any running SpawnEnemies coroutine as well, so queued spawns from the previous mode do
    /// not land in the new one.
    /// </summary>
    public override void HandleModeEnter(GameMode mode)
    {
        Mission.Instance.ReturnAllAgent();
        StopAllCoroutines();
        IsGen = false;
    }

    /// <summary>
    /// Move, stolen and collect modes turn spawning on and attack turns it off; any other mode
    /// leaves IsGen unchanged.
    /// </summary>
    public override void HandleModeStart(GameMode mode)
    {
        if (mode is GameModeMove)
        {
            IsGen = true;
        }
        else if (mode is GameModeStolen)
        {
            IsGen = true;
        }
        else if (mode is GameModeCollect)
        {
            IsGen = true;
        }
		else if (mode is GameModeAttack)
		{
            if (IsGen == true)
            {
                Debug.Log("sxxx");
                StopAllCoroutines();
                IsGen = false;
            }
        }
    }

    public override void InitNormal()
    {
        IsGen = true;
    }

    /// <summary>
    /// Waits for frame end, then spawns queued points 0.1 s apart, rechecking the agent cap before
    /// each one. The list is cleared at the end; if GenerateNpc stops this run early, it clears the
    /// list itself.
    /// </summary>
    private IEnumerator SpawnEnemies()
    {
        yield return new WaitForEndOfFrame();
        var len = ProduceList.Count;
        for (int i = 0; i < len; ++i)
        {
            if (Mission.Instance.GetActiveAgents().Count > NpcAll)
            {
                break;
            }
            Manager.SpawnEnemy(ProduceList[i]);
            yield return new WaitForSeconds(0.1f);
            
        }
        ProduceList.Clear();
        yield return null;
	}

    /// <summary>
    /// Both timers advance only while IsGen is set. With the defaults, a fixed-point pass runs
    /// about every 5 s and a random attempt about every 4 s.
    /// </summary>
    void Update()
    {
        if (IsGen)
        {
            countProduceTime += Time.deltaTime;
            if (countProduceTime > npcProduceTime)
            {
                countProduceTime = 0;
                GenerateNpc();
            }
            countRdProduceTime += Time.deltaTime;
            if (countRdProduceTime > rdProduceTime)
            {
                countRdProduceTime = 0;
                GenerateRd();
            }
        }
    }
    /// <summary>
    /// Rebuilds the queue and stops every coroutine on this component, so points left from a pass
    /// still in progress are dropped.
    /// </summary>
    void  GenerateNpc()
    {
        var len = SpawnPoints.Length;

        ProduceList.Clear();
        this.StopAllCoroutines();
        for (int i = 0; i < len; ++i)
        {
            if (SpawnPoints[i].IsProduce == false)
            {
                dis = Vector3.Distance(SpawnPoints[i].Transform.position, Player.Instance.Owner.Transform.position);
                // Points more than 2 units above or below the player are skipped. Of the rest,
                // only those strictly between 5 and 30 units away qualify: a point 3 units away is
                // too close and one at 31 is too far.
                if (Mathf.Abs(SpawnPoints[i].Transform.position.y - Player.Instance.Owner.Transform.position.y) > 2)
                {
                    continue;
                }
                if (dis < 30 && dis > 5)
                {
                    ProduceList.Add(SpawnPoints[i]);
                }
            }
        }
        StartCoroutine(SpawnEnemies());
	}

    void GenerateRd()
    {
        if (IsRandomAI == false)
            return;
        if (Mission.Instance.GetActiveAgents().Count > NpcAll)
        {
            return;
        }

        // A candidate from the player is rejected if it is more than 3 units off vertically, or
        // nearer than 10 or farther than 40 units.
        SpawnRandom.Transform.position = Player.Instance.GetRdPosition();
        if (Mathf.Abs(SpawnRandom.Transform.position.y - Player.Instance.Owner.Transform.position.y) > 3)
        {
            return;
        }
        float playerDis = Vector3.Distance(Player.Instance.Owner.Transform.position, SpawnRandom.Transform.position);
        if (playerDis < 10 || playerDis > 40)
        {
            return;
        }
        // Integer Random.Range excludes its upper bound, so the cast value is 0 to 9.
        SpawnRandom.EnemyType = (E_EnemyType)UnityEngine.Random.Range(0, 10);
        // At CrimeNum 3, a roll of 0 gives Police, 1 gives Teacher, and 2 keeps the earlier random
        // type.
        if (AppManager.Instance.CrimeManager.CrimeNum == 3)
        {
            int type = UnityEngine.Random.Range(0, 3);
            if (type == 0)
            {
                SpawnRandom.EnemyType = E_EnemyType.Police;
            }
            else if (type == 1)
            {
                SpawnRandom.EnemyType = E_EnemyType.Teacher;
            }
        }
        // Half the time the NPC goes to one random map point with TypeA or TypeB at even odds;
        // otherwise it patrols every waypoint of one random route.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            SpawnRandom.InitState = SpawnPointEnemy.E_InitState.Goto;
            SpawnRandom.PatrolPoints.Clear();
            SpawnRandom.PatrolPoints.Add(GetRdPoint());
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                SpawnRandom.InitType = SpawnPointEnemy.E_InitType.TypeA;
            }
            else
            {
                SpawnRandom.InitType = SpawnPointEnemy.E_InitType.TypeB;
            }
        }
        else
        {
            SpawnRandom.InitState = SpawnPointEnemy.E_InitState.Patrol;
            SpawnRandom.PatrolPoints.Clear();
            // Expects routeList to be non-empty.
            int rdPoint = UnityEngine.Random.Range(0, routeList.Count);
            for (int i = 0; i < routeList[rdPoint].transform.childCount; ++i)
            {
                SpawnRandom.PatrolPoints.Add(routeList[rdPoint].transform.GetChild(i).gameObject);
            }
            // Each init type has a one-third chance, except that Teacher and Police take TypeA
            // instead of TypeB, giving them TypeA two thirds of the time.
            int type = UnityEngine.Random.Range(0, 3);
            if (type == 0)
            {
                SpawnRandom.InitType = SpawnPointEnemy.E_InitType.TypeA;
            }
            else if (type == 1)
            {
                if (SpawnRandom.EnemyType == E_EnemyType.Teacher ||
                    SpawnRandom.EnemyType == E_EnemyType.Police)
                {
                    SpawnRandom.InitType = SpawnPointEnemy.E_InitType.TypeA;
                }
                else
                {
                    SpawnRandom.InitType = SpawnPointEnemy.E_InitType.TypeB;
                }
            }
            else
            {
                SpawnRandom.InitType = SpawnPointEnemy.E_InitType.TypeC;
            }
        }
        Manager.SpawnEnemy(SpawnRandom);
    }

    /// <summary>
    /// Uniform pick from pointList, which must be non-empty.
    /// </summary>
    GameObject GetRdPoint()
    {
        int n = UnityEngine.Random.Range(0, pointList.Count);
        return pointList[n];
    }
}
