/*
 * Runs a slingshot mission. The player is hidden, and the mission ends once the hit count reaches
 * a goal of 5 or 10. Initialize resets the shared hit, wrong and shot counters, reads the mode
 * data and picks the goal. Each Update writes the progress label, recomputes the hit percentage
 * and, once the goal is reached, ends the mission. OnDeactivate shows the player again and
 * restores the camera's cull distances.
 */
using UnityEngine;
using System;

public class ModeSling : ModeState
{
	private SlingData Data;
	private int aimNum = 10;
	
	public ModeSling (GameManager manager) : base(manager)
	{
		
	}

	protected override void Initialize (GameMode mode)
	{
		base.Initialize (mode);
		AppManager.Instance.ModeManager.SlingNum = 0;
		AppManager.Instance.ModeManager.SlingWrongNum = 0;
		AppManager.Instance.ModeManager.SlingShotAllNum = 0;
		Data = (mode as GameModeSling).Data;
		this.StepData = (mode as GameModeSling).Data.StepData;
		this.NpcPos = (mode as GameModeSling).Data.NpcPos;
		GameCamera.Instance.SetEnmeyDistanes();
		// The goal is 5 hits when MainNum is set and 10 when it is -1.
		if (AppManager.Instance.ModeManager.MainNum != -1)
		{
			aimNum = 5;
		}
		else
		{
			aimNum = 10;
		}
	}
	public override void GameStart (Action action)
	{
		base.GameStart (action);
		Player.Instance.SetUnActive();
	}
	public override void OnDeactivate ()
	{
		base.OnDeactivate ();
		Player.Instance.SetActive();
		GameCamera.Instance.SetCullDistances();
	}
	
	public override void Update ()
	{
		base.Update ();
		MonoInstance<UIPlaying>.Instance.slingLabelInfo.text = "Current: "+AppManager.Instance.ModeManager.SlingNum + "/" + aimNum;
		if (AppManager.Instance.ModeManager.SlingShotAllNum != 0)
		{
			// Hit percentage; for example, 6 hits out of 8 shots gives 75. Before any shot it is
			// set to 100, which avoids dividing by zero.
			AppManager.Instance.ModeManager.SlingRatio = (float)(AppManager.Instance.ModeManager.SlingNum * 100) / (float)(AppManager.Instance.ModeManager.SlingShotAllNum);
		}
		else
		{
			AppManager.Instance.ModeManager.SlingRatio = 100;
		}
		// SlingNum is reset before EndAction so the equality cannot fire again on the next frame.
		if (AppManager.Instance.ModeManager.SlingNum == aimNum)
		{
			AppManager.Instance.ModeManager.SlingNum = 0;
			BlackScreen.instance.TurnOnScreen();
			Mission.Instance.ReturnAllAgent();
			EndAction();
		}
	}	
	
	/// <summary>
	/// SlingRatio passes when it is at least Num, SlingWrong when the wrong count is at most Num,
	/// and Time when missionTime is strictly below Num.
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
				else if (Data.TargetData[i].Type == E_TargetType.SlingRatio)
				{
					if (AppManager.Instance.ModeManager.SlingRatio >= Data.TargetData[i].Num)
				    {
						AppManager.Instance.ModeManager.GoalFlag[i] = true;
				    }
				}
				else if (Data.TargetData[i].Type == E_TargetType.SlingWrong)
				{
					if (AppManager.Instance.ModeManager.SlingWrongNum <= Data.TargetData[i].Num)
				    {
						AppManager.Instance.ModeManager.GoalFlag[i] = true;
				    }
				}
			}
		}
	}
	
	/// <summary>
	/// Applies the same tests as EndGoal, but shows or hides each target's check mark live.
	/// </summary>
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
				else if (Data.TargetData[i].Type == E_TargetType.SlingRatio)
				{
					if (AppManager.Instance.ModeManager.SlingRatio >= Data.TargetData[i].Num)
				    {
						MonoInstance<UIPlaying>.Instance.aimBlackBoard.ShowCheck(i);
				    }
					else
					{
						MonoInstance<UIPlaying>.Instance.aimBlackBoard.HideCheck(i);
					}
				}
				else if (Data.TargetData[i].Type == E_TargetType.SlingWrong)
				{
					if (AppManager.Instance.ModeManager.SlingWrongNum <= Data.TargetData[i].Num)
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
}
