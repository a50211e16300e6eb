/*
 * Spawns and recycles the enemy NPCs for the stolen, run, sling and move game modes, driven by the
 * mode callbacks from GameComponent. HandleModeStart builds each mode's NPCs and HandleModeLeave
 * recycles them. HandleModeScene reruns the stolen spawn and stores move data once a scene is
 * ready. In sling mode, CreateSling loads prefabs, spawns a starting crowd and sets isSling. From
 * then on, Update recycles idle agents, keeps one arrow marker over each flagged agent and calls
 * GenSlingAI every three seconds. CreateMoveNpc is public and depends on moveData, which is set
 * only by HandleModeScene for a move mode.
 */
using UnityEngine;
using System.Collections.Generic;
public class GameComponentCreateAI : GameComponent
{
    /// <summary>
    /// 逃跑关卡的npc是否已回收
    /// </summary>
    private bool isRunReturn = false;
    private SpawnPointEnemy[] Enemys;
    /// <summary>
    /// Agent spawned by CreateRun and handed back to Mission by ReturnRunNpc.
    /// </summary>
    private GameObject runNpc;
    private SlingData slingData;
    /// <summary>
    /// 标记弹弓button
    /// </summary>
    private bool isSling = false;
    /// <summary>
    /// Seconds accumulated by Update since the last GenSlingAI call; CreateSling resets it to zero,
    /// and so does each call.
    /// </summary>
    private float slingTime = 0;
    /// <summary>
    /// Cap on slingAgentList, chosen by quality in CreateSling. GenSlingAI spawns nothing once the
    /// list reaches it, and a third of it (integer division) is spawned at the start.
    /// </summary>
    private int slingNpcMaxNum;
    /// <summary>
    /// 弹弓mode的箭的显示数量
    /// </summary>
    private int slingArrowMaxNum;
    private NavMeshPath Path;
    private GameObject slingNpcPrefab;
    private GameObject slingArrowPrefab;
    /// <summary>
    /// Pool of slingArrowMaxNum arrow markers, created hidden by CreateSling and destroyed by
    /// LeaveSling.
    /// </summary>
    private GameObject[] SlingArrow;
    /// <summary>
    /// SpawnPointEnemy component taken from the loaded NPC prefab. CreateSling and GenSlingAI move
    /// it to each spawn position before passing it to Manager.SpawnEnemy.
    /// </summary>
    private SpawnPointEnemy slingPoint;
    /// <summary>
    /// Vector from Objs[1] to Objs[2], used to scatter the starting NPCs along that segment.
    /// </summary>
    private Vector3 slingDir;
    /// <summary>
    /// Live sling agents; Update removes an agent as soon as it reports idle.
    /// </summary>
    private List<AgentHuman> slingAgentList = new List<AgentHuman>();
    /// <summary>
    /// 生成点的序号，在0和3之间交替
    /// </summary>
    private int slingGenNum = 0;
    private MoveData moveData;
    public GameComponentCreateAI()
    {
    }

    public override void HandleModeEnter(GameMode mode)
    {
        base.HandleModeEnter(mode);
    }

    public override void HandleModeScene(GameMode mode)
    {

        // Stolen NPCs are spawned here as well as in HandleModeStart, so they are also created
        // after the scene has loaded. A move mode only stores its data here for CreateMoveNpc.
        if (mode is GameModeStolen)
        {
            CreateStolen(((GameModeStolen)mode).Data);
        }
        if (mode is GameModeMove)
        {
            CreateMove(((GameModeMove)mode).Data);
        }
    }

    public override void InitNormal()
    {
        base.InitNormal();
    }

    public override void HandleModeLeave(GameMode mode)
    {
        base.HandleModeLeave(mode);
        // Leaving any other mode does nothing in this component.
        if (mode is GameModeSling)
        {
            LeaveSling();
        }
        else if (mode is GameModeRun)
        {
            ReturnRunNpc();
        }
    }

    public override void HandleModeStart(GameMode mode)
    {
        if (mode is GameModeStolen)
        {
            CreateStolen(((GameModeStolen)mode).Data);
        }
        else if (mode is GameModeRun)
        {
            CreateRun(((GameModeRun)mode).Data);
        }
        else if (mode is GameModeSling)
        {
            CreateSling(((GameModeSling)mode).Data);
        }
    }

    void CreateStolen(StolenData Data)
    {
        // A woman player only gets stolen NPCs in the DORM scene; any other player gets them only
        // when the loaded level equals Data.SceneType. In any other scene nothing is spawned.
        if (AppManager.Instance.isWoman)
        {
            if (Application.loadedLevel == (int)E_SceneType.DORM)
            {
                for (int i = 0, len = Data.Enmeys.Length; i < len; i++)
                {
                    Manager.SpawnEnemy(Data.Enmeys[i]);
                }
            }
        }
        else
        {
            if (Application.loadedLevel == (int)Data.SceneType)
            {
                for (int i = 0, len = Data.Enmeys.Length; i < len; i++)
                {
                    Manager.SpawnEnemy(Data.Enmeys[i]);
                }
            }
        }
    }

    void CreateRun(RunData Data)
    {
        // Clearing the flag re-arms ReturnRunNpc for this run, and every agent is recycled first
        // so the run enemy is the only one spawned here.
        isRunReturn = false;
        Mission.Instance.ReturnAllAgent();
        runNpc = Manager.SpawnEnemy(Data.Enemy);
    }

    public void ReturnRunNpc()
    {
        // The flag makes the return happen once per CreateRun, however many times this method is
        // called.
        if (!isRunReturn)
        {
            isRunReturn = true;
            Mission.Instance.ReturnAgent(runNpc);
        }
    }
    /// <summary>
    /// 产生出弹弓NPC
    /// </summary>
    void Update()
    {
        if (isSling)
        {
            for (int i = slingAgentList.Count - 1; i >= 0; i--)//进入idle状态时需要对其做一些处理
            {
                // Iterating backwards keeps the remaining indices valid after Remove shifts the
                // list.
                if (slingAgentList[i].BlackBoard.IsSlingNpcIdle)
                {
                    slingAgentList[i].BlackBoard.IsSlingNpcIdle = false;
                    Mission.Instance.ReturnAgent(slingAgentList[i].GameObject);
                    slingAgentList.Remove(slingAgentList[i]);
                }
            }
            // arrowNum counts only agents flagged IsSlingNpc, so arrows sit above targets and the
            // other agents get none; it cannot pass slingArrowMaxNum because both caps are set
            // together in CreateSling.
            int arrowNum = 0;
            for (int i = 0; i < slingAgentList.Count; i++)
            {
                if (slingAgentList[i].BlackBoard.IsSlingNpc)
                {
                    SlingArrow[arrowNum].transform.position = slingAgentList[i].Transform.position + Vector3.up * 2;
                    if (!SlingArrow[arrowNum].active)
                    {
                        SlingArrow[arrowNum].SetActiveRecursively(true);
                    }
                    arrowNum++;
                }
            }
            // Arrows past the count used this frame are hidden, so markers for removed or
            // unflagged agents disappear.
            for (int i = arrowNum; i < slingArrowMaxNum; i++)
            {
                SlingArrow[i].SetActiveRecursively(false);
            }
            slingTime += Time.deltaTime;
            // The overshoot is dropped because slingTime is set to zero rather than reduced by 3;
            // for example, a total of 3.02 seconds restarts the count at 0.
            if (slingTime > 3)
            {
                slingTime = 0;
                GenSlingAI();//需要隔一定的时间生成
            }
        }
    }
    public override void Start()
    {
        base.Start();
        Path = new NavMeshPath();
    }
    /// <summary>
    /// 关卡一开始时产生的npc的初始化
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="pos"></param>
    void AddInitSlingNpc(GameObject obj, Vector3 pos)
    {
        obj.transform.position = pos;
        AgentHuman slingNpcAI = obj.GetComponent<AgentHuman>();
        // Random.Range with int bounds excludes the upper one, so this yields 0 or 1 at about even
        // odds. A 0 becomes direction -1 with SlingGenNum 2; a 1 becomes direction 1 with
        // SlingGenNum 1.
        slingNpcAI.BlackBoard.SlingRdDir = Random.Range(0, 2);
        if (slingNpcAI.BlackBoard.SlingRdDir == 0)
        {
            slingNpcAI.BlackBoard.SlingRdDir = -1;
            slingNpcAI.BlackBoard.SlingGenNum = 2;
        }
        else
        {
            slingNpcAI.BlackBoard.SlingRdDir = 1;
            slingNpcAI.BlackBoard.SlingGenNum = 1;
        }
        slingNpcAI.BlackBoard.IsSlingNpcIdle = false;
        // Values 0 to 3 out of ten give about a 40% chance that the agent is not flagged
        // IsSlingNpc, and so gets no arrow.
        if (Random.Range(0, 10) < 4)
        {
            slingNpcAI.BlackBoard.IsSlingNpc = false;
        }
        else
        {
            slingNpcAI.BlackBoard.IsSlingNpc = true;
        }
        slingAgentList.Add(slingNpcAI);
    }
    void AddSlingNpc(GameObject obj, Vector3 pos)
    {
        obj.transform.position = pos;
        AgentHuman slingNpcAI = obj.GetComponent<AgentHuman>();
        // Direction follows the slot GenSlingAI is using for this spawn. Slot 0 gives direction 1
        // with SlingGenNum 1, and slot 3 gives -1 with 2, the same pairs used in AddInitSlingNpc.
        if (slingGenNum == 0)
        {
            slingNpcAI.BlackBoard.SlingRdDir = 1;
            slingNpcAI.BlackBoard.SlingGenNum = 1;
        }
        else
        {
            slingNpcAI.BlackBoard.SlingRdDir = -1;
            slingNpcAI.BlackBoard.SlingGenNum = 2;
        }
        slingNpcAI.BlackBoard.IsSlingNpcIdle = false;
        // Later spawns are flagged IsSlingNpc at even odds, against about 60% for the starting
        // crowd.
        if (Random.Range(0, 2) == 0)
        {
            slingNpcAI.BlackBoard.IsSlingNpc = false;
        }
        else
        {
            slingNpcAI.BlackBoard.IsSlingNpc = true;
        }
        slingAgentList.Add(slingNpcAI);
    }
    void CreateSling(SlingData Data)
    {
        isSling = true;
        slingTime = 0;
        slingGenNum = 0;
        slingData = Data;
        // A quality outside these four cases leaves both caps at their previous values, which are
        // zero before any sling level.
        switch (QualityManager.CurrentQuality)
        {
            case Quality.High:
                slingNpcMaxNum = 20;
                slingArrowMaxNum = 20;
                break;
            case Quality.Medium:
                slingNpcMaxNum = 16;
                slingArrowMaxNum = 16;
                break;
            case Quality.Low:
                slingNpcMaxNum = 10;
                slingArrowMaxNum = 10;
                break;
            case Quality.Worst:
                slingNpcMaxNum = 10;
                slingArrowMaxNum = 10;
                break;
        }
        Mission.Instance.ReturnAllAgent();//回收所有的npc
        //NPC
        slingNpcPrefab = Resources.Load("Mode/Sling/Objs/SlingNpc") as GameObject;
        //Arrow
        slingArrowPrefab = Resources.Load("Mode/Sling/Objs/SlingArrow") as GameObject;
        // Arrows are created once and hidden. Update only moves and toggles them, and both Update
        // and LeaveSling loop up to slingArrowMaxNum over this array.
        SlingArrow = new GameObject[slingArrowMaxNum];
        for (int i = 0; i < slingArrowMaxNum; i++)
        {
            SlingArrow[i] = Instantiate(slingArrowPrefab) as GameObject;
            SlingArrow[i].SetActiveRecursively(false);
        }
        slingPoint = slingNpcPrefab.GetComponent<SpawnPointEnemy>();
        // Data.Objs needs at least four entries. Entries 0 to 3 become patrol points, 1 and 2 span
        // the starting spawn line, and 0 and 3 are the slots later spawns alternate between.
        slingDir = Data.Objs[2].transform.position - Data.Objs[1].transform.position;
        slingPoint.PatrolPoints.Clear();
        for (int i = 0; i < 4; i++)
        {
            slingPoint.PatrolPoints.Add(Data.Objs[i]);
        }
        ///产生出初始化的npc
        for (int i = 0; i < slingNpcMaxNum / 3; i++)
        {
            // Random.Range with float bounds can return any value from 0 to 1, so pos lies
            // anywhere between Objs[1] and Objs[2]; 0.5 gives the midpoint. With a cap of 20, the
            // loop runs 20 / 3 = 6 times.
            Vector3 pos = Data.Objs[1].transform.position + slingDir * Random.Range(0, 1f);
            slingPoint.transform.position = pos;
            // A null from SpawnEnemy is skipped, so the starting crowd can be smaller than the
            // loop count.
            GameObject obj = Manager.SpawnEnemy(slingPoint);
            if (obj != null)
            {
                AddInitSlingNpc(obj, pos);
            }
        }
        slingPoint.IsAlwaysAlive = true;
    }
    void GenSlingAI()
    {
        // With the list full, this tick spawns nothing and slingGenNum is not toggled, so the next
        // spawn reuses the same slot.
        if (slingAgentList.Count >= slingNpcMaxNum)
        {
            return;
        }
        // IsAlwaysAlive is false only for the duration of this spawn, then set back to true, the
        // state CreateSling leaves it in.
        slingPoint.IsAlwaysAlive = false;
        Vector3 pos = slingData.Objs[slingGenNum].transform.position;
        slingPoint.transform.position = pos;
        GameObject obj = Manager.SpawnEnemy(slingPoint);/*对象池*/
        if (obj != null)
        {
            AddSlingNpc(obj, pos);
        }
        // The slot toggles even when SpawnEnemy returned null.
        if (slingGenNum == 0)
        {
            slingGenNum = 3;
        }
        else
        {
            slingGenNum = 0;
        }
        slingPoint.IsAlwaysAlive = true;
    }
    /// <summary>
    /// 离开弹弓关卡
    /// </summary>
    void LeaveSling()
    {
        Player.Instance.AimViewLeave();
        Mission.Instance.ReturnAllAgent();//回收所有的npc
        // Clearing the list stops Update from touching agents that have already been returned, and
        // clearing isSling stops Update's sling work entirely.
        slingAgentList.Clear();
        isSling = false;
        for (int i = 0; i < slingArrowMaxNum; i++)
        {
            Destroy(SlingArrow[i]);
        }
        SlingArrow = null;
    }

    void CreateMove(MoveData data)
    {
        moveData = data;
    }
    /// <summary>
    /// 需要走动关卡需要生成出NPC(策划需求)
    /// </summary>
    public void CreateMoveNpc()
    {
        AppManager.Instance.ModeManager.MoveNum++;//MoveNum+1的时候表示生成出了npc
        // Each call spawns every entry of moveData.Enemys once and raises MoveNum by one; obj only
        // keeps the last spawn.
        int len = moveData.Enemys.Length;
        GameObject obj = null;
        for (int i = 0; i < len; i++)
        {
            obj = Manager.SpawnEnemy(moveData.Enemys[i]);
            // When MainNum is 3, every spawned move NPC has its max and current health set to 10;
            // a spawn that returns null is skipped.
            if (AppManager.Instance.ModeManager.MainNum == 3 && obj != null)
            {
                obj.GetComponent<AgentHuman>().BlackBoard.BaseSetup.MaxHealth = 10;
                obj.GetComponent<AgentHuman>().BlackBoard.Health = 10;
            }
        }
    }
}
