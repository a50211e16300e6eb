/*
 * Base class for one game mode's lifecycle inside ModeFSM. OnActivate resets the finished flag,
 * goal flags, crime data and mission timers. TalkStart places the player and a spawned NPC at a
 * pair of NpcPos entries and opens a dialogue. GameStart stores the completion action, starts the
 * mission and raises the blackboard start event. Update accumulates mission time outside Normal
 * mode, and Release marks the state finished so ModeFSM swaps it out.
 */
using System;
using UnityEngine;

public class ModeState
{
    /// <summary>
    /// Set by GameStart to the completion callback passed in by ModeFSM.
    /// </summary>
    public Action EndAction;
    public StepData[] StepData;
    public GameObject[] NpcPos;
    protected bool missionStarted = false;
    protected float missionTime;

	/// <summary>
	/// Starts true, so a state that was never activated reports finished.
	/// </summary>
	private bool m_Finished = true;
    protected GameMode mode;
    private Vector3 talkNpcPos;
    public GameManager Manager;

    public ModeState(GameManager manager)
    {
        Manager = manager;
    }

    /// <summary>
    /// Initialize runs before this.mode is assigned, so overrides must use the parameter, not the
    /// field. Goal flags are reset to two false entries for every non-null mode except
    /// GameModeMove, which keeps the previous flags.
    /// </summary>
    public virtual void OnActivate(GameMode mode)
    {
        this.SetFinished(false);
        this.Initialize(mode);
        this.mode = mode;
        if (mode != null && !(mode is GameModeMove))
        {
            AppManager.Instance.ModeManager.GoalFlag = new bool[2];
            AppManager.Instance.ModeManager.GoalFlag[0] = false;
            AppManager.Instance.ModeManager.GoalFlag[1] = false;
        }
        AppManager.Instance.ModeManager.GameIsOver = false;
        AppManager.Instance.CrimeManager.Reset();

        missionStarted = false;
        missionTime = 0;
    }

    /// <summary>
    /// Leave is raised only for states activated with a mode; the default state, activated with
    /// null, skips it.
    /// </summary>
    public virtual void OnDeactivate()
    {
        if (this.mode != null)
        {
            Manager.BlackBoard.GameModeLeave(this.mode);
        }
        MonoInstance<UIPlaying>.Instance.aimBlackBoard.Hide();
    }

    public virtual void Reset()
    {
    }

    /// <summary>
    /// Uses NpcPos[talkPosId] for the player and NpcPos[talkPosId + 1] for the NPC, both lifted 0.1
    /// above ground; talkPosId 2 uses entries 2 and 3. The NPC spawned from the step's Id is passed
    /// to the talk UI together with the callback.
    /// </summary>
    public virtual void TalkStart(Action action,int stepNum,int talkPosId)
    {
        // The aim panel is hidden only for step 2.
        if (stepNum == 2)
        {
            MonoInstance<UIPlaying>.Instance.aimBlackBoard.Hide();
        }
        Player.Instance.Owner.BlackBoard.Speed = 0;

        MonoInstance<UIPlaying>.Instance.HideArrow();

        //计算player和npc的位置和朝向
        talkNpcPos = CollisionUtils.GetGroundedPos(NpcPos[talkPosId].transform.position);
        talkNpcPos.y +=0.1f ;
        Manager.SetPlayerPos(talkNpcPos, NpcPos[talkPosId].transform.rotation);

        talkNpcPos = CollisionUtils.GetGroundedPos(NpcPos[talkPosId + 1].transform.position);
        talkNpcPos.y +=0.1f ;
        var npc = Manager.SpawnEnemy(StepData[stepNum].Id, talkNpcPos, NpcPos[talkPosId + 1].transform.rotation);

        ShellManager.Instance.ShowTalk(StepData[stepNum].Id, action,npc);
        Player.Instance.SetUnActive();
    }

    public virtual  void GameStart(Action action)
    {
        this.EndAction = action;

        missionStarted = true;
        // The mission target count is refreshed before start handlers run.
        AppManager.Instance.ModeManager.MissionNum = AppManager.Instance.GetTargtNum();
        Manager.BlackBoard.GameModeStart(this.mode);

        MonoInstance<UIPlaying>.Instance.ShowInit();
        Player.Instance.SetActive();
    }

    /// <summary>
    /// Both timers accumulate only while the mode manager is not in Normal mode.
    /// </summary>
    public virtual void Update()
    {
        if (AppManager.Instance.ModeManager.ModeType != E_GameMode.Normal)
        {
            UpdateGoal();
            AppManager.Instance.ModeManager.MissionTime += Time.deltaTime;
            missionTime += Time.deltaTime;
        }
    }

    public virtual void UpdateGoal() 
    {
    }

    public virtual void EndGoal()
    {
    }

	protected virtual void Initialize(GameMode mode)
	{
		
	}

    /// <summary>
    /// Finished is set before EndGoal, so IsFinished already returns true while EndGoal runs.
    /// </summary>
    public virtual void Release()
    {
        this.SetFinished(true);
        this.EndGoal();
    }

    public virtual bool IsFinished()
    {
        return m_Finished;
    }

    public virtual void SetFinished(bool finished)
    {
        m_Finished = finished;
    }

}
