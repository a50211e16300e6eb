/*
 * Runs one ModeState at a time, keyed by E_GameMode, with a default state to fall back to.
 * DoAction switches state and blanks the screen, then UpdateModeStates waits half a second and
 * starts the current step as a talk or a mission, passing EndStep as the completion callback.
 * EndStep advances StepNum and either releases the state when steps run out or schedules the next
 * step after another half-second blackout. Once a step has started, each update swaps a finished
 * state for the default one, otherwise it updates the current state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ModeFSM
{
    /// <summary>
    /// Filled by subclasses in Initialize. Activate(mode) indexes directly and throws for an
    /// unregistered type; DoAction checks first.
    /// </summary>
    protected Dictionary<E_GameMode, ModeState> ModeStates = new Dictionary<E_GameMode, ModeState>(0);
    protected ModeState NextModeState;
    protected ModeState DefaultModeState;
    /// <summary>
    /// Time since level load after which the pending step starts.
    /// </summary>
    private float startTime;
    /// <summary>
    /// False means a step is pending, and UpdateModeStates does nothing else until startTime
    /// passes.
    /// </summary>
    private bool isStart = true;
    /// <summary>
    /// Index of the player entry in NpcPos for the next talk; the NPC uses the next entry, so each
    /// talk advances it by 2.
    /// </summary>
    private int talkNum = 0;
    /// <summary>
    /// Index into StepData of the step that is running or pending.
    /// </summary>
    private int StepNum = 0;
    public GameManager Manager;

    public ModeFSM(GameManager manager)
    {
        this.Manager = manager;
    }

    public ModeState CurrentModeState {
		get;
		private set;
	}

    public virtual void Initialize()
	{
		
	}

    /// <summary>
    /// Activates without resetting StepNum. Stolen with StolenNum 1 immediately ends a step through
    /// EndStep. Talk and Attack jump to step 2 with talk positions 2 and 3 and leave it pending;
    /// startTime is not changed, so it starts once the old startTime has passed.
    /// </summary>
    public void Activate(GameMode mode)
    {
        this.CurrentModeState = ModeStates[mode.Type];
        this.CurrentModeState.OnActivate(mode);
        NextModeState = null;
        isStart = true;
        if(mode.Type == E_GameMode.Stolen){
            if(AppManager.Instance.ModeManager.StolenNum == 1)
                EndStep();
        }else if(mode.Type == E_GameMode.Talk){
            talkNum = 2;
            StepNum = 2;
            isStart = false;
        }else if(mode.Type == E_GameMode.Attack){
            AppManager.Instance.ModeManager.IsChangeScene = true;
            talkNum = 2;
            StepNum = 2;
            isStart = false;
        }
    }

    /// <summary>
    /// The same jump to step 2 that Activate uses for Talk and Attack, applied to the state already
    /// active.
    /// </summary>
    public void SetMove()
    {
        talkNum = 2;
        StepNum = 2;
        isStart = false;
    }

    /// <summary>
    /// Marks the current state finished and runs its EndGoal; the next started update swaps in the
    /// default state.
    /// </summary>
    public void MissionFail()
    {
        CurrentModeState.Release();
    }

	/// <summary>
	/// Activates the default state with a null mode, so ModeState skips the goal-flag reset and,
	/// later, the leave notification.
	/// </summary>
	public void Activate()
	{
		this.CurrentModeState = DefaultModeState;
		this.CurrentModeState.OnActivate(null);
		NextModeState = null;
	}

    private void GameStart(Action a)
    {
        isStart = true;
        CurrentModeState.GameStart(a);
    }

    /// <summary>
    /// After the talk is shown, talkNum moves to the next position pair, for example 0 becomes 2.
    /// </summary>
    private void TalkStart(Action a)
    {
        isStart = true;
        CurrentModeState.TalkStart(a,StepNum,talkNum);
        talkNum += 2;
    }

    /// <summary>
    /// In Basketball with MainNum not -1 and the class not done, the state ends one step early:
    /// with 4 steps, reaching StepNum 3 releases it. Otherwise it ends with no steps or when
    /// StepNum reaches the length. If it does not end, the screen blacks out and the next step
    /// starts 0.5 s later.
    /// </summary>
    private void EndStep()
    {
        StepNum++;
        if (AppManager.Instance.ModeManager.ModeType == E_GameMode.Basketball && 
            AppManager.Instance.ModeManager.MainNum != -1 && 
            CurrentModeState.StepData != null && 
            StepNum == CurrentModeState.StepData.Length - 1 &&
            !AppManager.Instance.ModeManager.ClassDone)
        {
            Debug.Log("end of sd");
            CurrentModeState.Release();
            AppManager.Instance.UpdateData();
            StepNum = 0;
            return;
        }
        else if (CurrentModeState.StepData == null || StepNum >= CurrentModeState.StepData.Length)
        {
            Debug.Log("end of sd");
            CurrentModeState.Release();
            AppManager.Instance.UpdateData();
            StepNum = 0;
            return;
        }
        BlackScreen.instance.TurnOffScreen();
        isStart = false;
        startTime = Time.timeSinceLevelLoad + 0.5f;
    }
	
	public void UpdateModeStates()
	{
        if (!isStart)
        {
            if (startTime < Time.timeSinceLevelLoad)
            {
                // Null or empty StepData runs a single mission. A step whose type is neither TALK
                // nor MISSION starts nothing but is still marked started.
                if (CurrentModeState.StepData == null)
                {
                    GameStart(EndStep);
                }
                else if (CurrentModeState.StepData != null && CurrentModeState.StepData.Length == 0)
                {
                    GameStart(EndStep);
                }
                else if (CurrentModeState.StepData[StepNum].Type == E_StepType.TALK)
                {
                    TalkStart(EndStep);
                }
                else if (CurrentModeState.StepData[StepNum].Type == E_StepType.MISSION)
                {
                    GameStart(EndStep);
                }
                BlackScreen.instance.TurnOnScreen();
                isStart = true;
            }
            return;
        }
        // A finished state is deactivated and replaced by the default state, which is then updated
        // in the same call.
        if (CurrentModeState.IsFinished())
        {
            CurrentModeState.OnDeactivate();
            CurrentModeState = DefaultModeState;
            CurrentModeState.OnActivate(null);
        }
        CurrentModeState.Update();
	}

    public void Reset()
    {
    }
	
	/// <summary>
	/// Deactivates the current state (raising leave), activates the new one, resets both counters
	/// to 0 and schedules the first step 0.5 s after a blackout.
	/// </summary>
	public void DoAction(GameMode mode)
    {
        if (ModeStates.ContainsKey(mode.Type))
        {
            NextModeState = ModeStates[mode.Type];
            SwitchToNewStage(mode);
            StepNum = 0;
            talkNum = 0;
            BlackScreen.instance.TurnOffScreen();
            isStart = false;
            startTime = Time.timeSinceLevelLoad + 0.5f;
        }
        else
        {
            Debug.Log("No MODE! " + mode.Type.ToString());
        }
	}
	
	/// <summary>
	/// Does nothing unless NextModeState has been set.
	/// </summary>
	protected void SwitchToNewStage(GameMode mode)
	{
		if((NextModeState != null))
		{
			this.CurrentModeState.OnDeactivate();
			this.CurrentModeState = NextModeState;
			this.CurrentModeState.OnActivate(mode);
			NextModeState = null;
		}
	}
}
