/*
 * Runs a chase mission. The player's run strength drains at high speed and recovers when slow, and
 * the mission ends when the shared RunNum reaches the enemy's patrol point count. Initialize reads
 * the mode data, resets the shared run counters, and sets the player's speed cap and strength to
 * their starting values. GameStart resets the tutorial timing and shows tutorial hand 6. Until
 * isOver is set, each Update adjusts speed and strength, refreshes the tutorial and jump button,
 * and draws strength as a fill bar. OnDeactivate restores the normal speed cap.
 */
using UnityEngine;
using System;
public class ModeRun : ModeState
{
	private RunData Data;
	/// <summary>
	/// At or below this speed, strength recovers at the fastest rate.
	/// </summary>
	private float MinSpeed = 2;
	int lenNum;
	/// <summary>
	/// RunNum seen on the previous frame. It starts at -1 so the first mission frame always
	/// refreshes the run objects.
	/// </summary>
	int preNum = -1;
	public ModeRun (GameManager manager) : base(manager)
	{
		
	}

	public override void OnActivate (GameMode mode)
	{
		base.OnActivate (mode);
	}
	
	public override void OnDeactivate ()
	{
		base.OnDeactivate ();		
		Player.Instance.Owner.BlackBoard.BaseSetup.MaxRunSpeed = GlobeData.NormalMaxSpeed;
	}
	
	protected override void Initialize (GameMode mode)
	{
		base.Initialize (mode);
		this.Data = (mode as GameModeRun).Data;
		this.StepData = (mode as GameModeRun).Data.StepData;
		this.NpcPos = (mode as GameModeRun).Data.NpcPos;
		AppManager.Instance.ModeManager.RunFail = false;
		AppManager.Instance.ModeManager.RunNum = 0;
		AppManager.Instance.ModeManager.RunNoStop = true;
		// The mission ends when RunNum equals this count.
		lenNum = (mode as GameModeRun).Data.Enemy.PatrolPoints.Count;
		Player.Instance.Owner.BlackBoard.BaseSetup.MaxRunSpeed = GlobeData.NorSpeed;
		Player.Instance.Owner.BlackBoard.RunStrength = 100;
		isOver = false;
	}

	public override void GameStart (Action action)
	{
		base.GameStart (action);
		preNum = -1;
		tutorialTime = 0;
		IsShowTutorial = false;
		ShellManager.Instance.TutorialMenu.hand[6].SetActiveRecursively(true);
	}
	
	public override void Reset ()
	{
		base.Reset ();
	}
	
	bool isOver = false;
	float checkTime = 0;
	float tutorialTime = 0;
	bool IsShowTutorial = false;
	public override void Update ()
	{		
		base.Update ();
		if (isOver)
		{
			return;
		}
		 UpdateMode();
		 UpdateUI();
		 // Scales strength into a 0 to 1 fill; for example, 50 strength gives 0.5.
		 MonoInstance<UIPlaying>.Instance.spriteRunProgress.fillAmount = Player.Instance.Owner.BlackBoard.RunStrength / 100;
	}
	
	void UpdateUI()
	{
		if (missionStarted)
		{
			tutorialTime += Time.deltaTime;
			// Once the mission has run for more than 1 second with hand 6 showing, time is slowed
			// almost to a stop so the tutorial can be read. IsShowTutorial keeps this from
			// happening again.
			if (tutorialTime > 1 && ShellManager.Instance.TutorialMenu.hand[6].active && !IsShowTutorial)
			{
				Time.timeScale = 0.0001f;
				IsShowTutorial = true;
			}
		}
		checkTime += Time.deltaTime;
		// After 3 seconds the jump button is hidden if it is still showing.
		if (checkTime > 3 && MonoInstance<UIPlaying>.Instance.IsButtonActive(E_ButtonType.Jump))
		{
			MonoInstance<UIPlaying>.Instance.SetButtonType(E_ButtonType.Jump, false);
		}
	}
	
	/// <summary>
	/// A Time target passes when missionTime is strictly below Num. A RunNoStop target passes only
	/// if the player was never forced to rest.
	/// </summary>
	public override void EndGoal ()
	{
		if (Data.TargetData != null)
		{
			for (int i = 0; i < Data.TargetData.Length; i++)
			{
				if (Data.TargetData[i].Type == E_TargetType.Time)
				{
					if (missionTime < Data.TargetData[i].Num)
				    {
						AppManager.Instance.ModeManager.GoalFlag[i] = true;
				    }
				}
				else if (Data.TargetData[i].Type == E_TargetType.RunNoStop && AppManager.Instance.ModeManager.RunNoStop)
				{
					AppManager.Instance.ModeManager.GoalFlag[i] = true;
				}
			}
		}
	}
	
	public override void UpdateGoal ()
	{
		if (Data.TargetData != null)
		{
			for (int i = 0; i < Data.TargetData.Length; i++)
			{
				if (Data.TargetData[i].Type == E_TargetType.Time)
				{
					if (missionTime < Data.TargetData[i].Num)
				    {
						MonoInstance<UIPlaying>.Instance.aimBlackBoard.ShowCheck(i);
				    }
					else
					{
						MonoInstance<UIPlaying>.Instance.aimBlackBoard.HideCheck(i);
					}
				}
				else if (Data.TargetData[i].Type == E_TargetType.RunNoStop)
				{
				   if (AppManager.Instance.ModeManager.RunNoStop)
				    {
						MonoInstance<UIPlaying>.Instance.aimBlackBoard.ShowCheck(i);
				    }
					else
					{
						MonoInstance<UIPlaying>.Instance.aimBlackBoard.HideCheck(i);
					}
				}
			}
		}
	}
	
	public void UpdateMode()
	{
		if (missionStarted)
		{
			// A raised speed cap decays by 5 per second, but only once 0.5 seconds have passed
			// since the last speed tap.
			if (Player.Instance.Owner.BlackBoard.BaseSetup.MaxRunSpeed > GlobeData.NorSpeed)
			{
				if (Time.timeSinceLevelLoad - Player.Instance.tapSpeedTime > 0.5f)
		        {
					Player.Instance.Owner.BlackBoard.BaseSetup.MaxRunSpeed -= 5 * Time.deltaTime;
		        }
			}
			// Branch order matters. Coasting above normal speed with no recent tap regains 5 per
			// second. Otherwise, near max speed drains 15, above normal drains 6, above MinSpeed
			// regains 10, and anything slower regains 20. For example, full strength at max speed
			// lasts about 6.7 seconds.
			if (Time.timeSinceLevelLoad- Player.Instance.tapSpeedTime > 0.5f && Player.Instance.Owner.BlackBoard.Speed > GlobeData.NorSpeed + 0.2f)
			{
				Player.Instance.Owner.BlackBoard.RunStrength += Time.deltaTime * 5;
			}
			else if (Player.Instance.Owner.BlackBoard.Speed > GlobeData.MaxSpeed-0.2f)
			{
				Player.Instance.Owner.BlackBoard.RunStrength -= Time.deltaTime * 15;
			}
			else if (Player.Instance.Owner.BlackBoard.Speed > GlobeData.NorSpeed + 0.2f)
			{
				Player.Instance.Owner.BlackBoard.RunStrength -= Time.deltaTime * 6;
			}
			else if (Player.Instance.Owner.BlackBoard.Speed > MinSpeed)
			{
				Player.Instance.Owner.BlackBoard.RunStrength += Time.deltaTime * 10;
			}
			else
			{
				Player.Instance.Owner.BlackBoard.RunStrength += Time.deltaTime * 20;
			}
			
			// When strength runs out, one Rest action is queued, and the IsRest guard stops it
			// being queued again. The RunNoStop goal is lost at that point.
			if (Player.Instance.Owner.BlackBoard.RunStrength <= 0 && !Player.Instance.Owner.BlackBoard.IsRest)
			{
				AgentAction rest = AgentActionFactory.Create(AgentActionFactory.E_Type.Rest);
				AppManager.Instance.ModeManager.RunNoStop = false;
				Player.Instance.Owner.BlackBoard.ActionAdd(rest);
			}
			
			// Clamping comes after the rest check, so an overshoot below zero still triggers rest
			// before it is raised back to 0.
			Player.Instance.Owner.BlackBoard.RunStrength = Mathf.Clamp(Player.Instance.Owner.BlackBoard.RunStrength, 0, 100);
			
			// When the last patrol point is reached, isOver stops all further updates. RunFail
			// then decides between failing the mission and ending it normally.
			if (AppManager.Instance.ModeManager.RunNum == lenNum)
			{
				Manager.GameComponentCreateAI.ReturnRunNpc();
				 isOver = true;
				if (AppManager.Instance.ModeManager.RunFail)
				{
					GameManager.Instance.GameComponentMode.MissionFail(true);
				}
				else
				{
	                EndAction();
				}
			}
			 // Run objects are refreshed only on frames where RunNum has changed.
			 if (preNum != AppManager.Instance.ModeManager.RunNum)
			{
				Manager.GameComponentCreateObj.UpdateRunObj();
			}
			preNum = AppManager.Instance.ModeManager.RunNum;
		}
	}
}
