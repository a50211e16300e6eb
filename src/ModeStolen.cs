/*
 * Runs a theft mission. An arrow guides the player to the item and then back through a portal, and
 * the mission is scored on a time target and a not-found target. Initialize reads the mode data
 * and sets StolenNoHurt to true. Each frame, UpdateMode picks the arrow target from StolenNum and
 * the loaded scene, and switches on any portal it points at. EndGoal and UpdateGoal test the same
 * two targets, one to set goal flags and the other to show check marks.
 */
using UnityEngine;
using System;

public class ModeStolen : ModeState
{
	private StolenData Data;
	private int sceneId;
	
	public ModeStolen (GameManager manager) : base(manager)
	{
		
	}
	public override void OnActivate (GameMode mode)
	{
		base.OnActivate (mode);
	
	}
	
	public override void OnDeactivate ()
	{
		base.OnDeactivate ();
	}
	
	protected override void Initialize (GameMode mode)
	{
		base.Initialize (mode);
		this.StepData = (mode as GameModeStolen).Data.StepData;
		this.NpcPos = (mode as GameModeStolen).Data.NpcPos;
		this.Data = (mode as GameModeStolen).Data;
		sceneId = (int)Data.SceneType;
		// The NoFind target passes only while this is still true.
		AppManager.Instance.ModeManager.StolenNoHurt = true;        
	}
	
	public override void Update ()
	{
		base.Update ();
		UpdateMode();
	}
	
	public void UpdateMode()
	{
		int portalIndex = -1;
		if (AppManager.Instance.ModeManager.StolenNum == 0)
		{
			// The item's scene counts as loaded on an exact match. For a female player it also
			// counts when sceneId is one above the loaded level.
			if (sceneId == Application.loadedLevel || (AppManager.Instance.isWoman && sceneId == (Application.loadedLevel + 1)))
			{
				MonoInstance<UIPlaying>.Instance.SetArrow(Data.Obj.transform.position);
			}
			else if (sceneId == (int)E_SceneType.SCHOOL)
			{
				portalIndex = 0;
				MonoInstance<UIPlaying>.Instance.SetArrow(GameManager.Instance.Portal[0].transform.position);
			}
			else if (sceneId == (int)E_SceneType.GROUND)
			{
				portalIndex = 0;
				MonoInstance<UIPlaying>.Instance.SetArrow(GameManager.Instance.Portal[0].transform.position);
			}
			else if (sceneId == (int)E_SceneType.CLASSROOM)
			{
				if (Application.loadedLevel == (int)E_SceneType.SCHOOL)
				{
					portalIndex = 3;
					MonoInstance<UIPlaying>.Instance.SetArrow(GameManager.Instance.Portal[3].transform.position);
				}
				else
				{
					portalIndex = 0;
					MonoInstance<UIPlaying>.Instance.SetArrow(GameManager.Instance.Portal[0].transform.position);
				}
			}
			else if (sceneId == (int)E_SceneType.DORM)
			{
				if (Application.loadedLevel == (int)E_SceneType.SCHOOL)
				{
					portalIndex = 2;
					MonoInstance<UIPlaying>.Instance.SetArrow(GameManager.Instance.Portal[2].transform.position);
				}
				else
				{
					portalIndex = 0;
					MonoInstance<UIPlaying>.Instance.SetArrow(GameManager.Instance.Portal[0].transform.position);
				}
			}
		}
		else if (AppManager.Instance.ModeManager.StolenNum == 1)
		{
			portalIndex = 0;
			MonoInstance<UIPlaying>.Instance.SetArrow(GameManager.Instance.Portal[0].transform.position);
		}
		// The chosen portal is switched on if it is inactive, so the arrow never points at a
		// hidden portal.
		if (portalIndex != -1 && !GameManager.Instance.Portal[portalIndex].gameObject.active)
		{
			GameManager.Instance.Portal[portalIndex].gameObject.SetActiveRecursively(true);	
		}
	}
	
	public override void EndGoal ()
	{
		if (Data.TargetData != null)
		{
			for (int i = 0; i < Data.TargetData.Length; i++)
			{
				if (Data.TargetData[i].Type == E_TargetType.Time)
				{
					if (AppManager.Instance.ModeManager.MissionTime < Data.TargetData[i].Num)
				    {
						AppManager.Instance.ModeManager.GoalFlag[i] = true;
				    }
				}
				else if (Data.TargetData[i].Type == E_TargetType.NoFind)
				{
					if (AppManager.Instance.ModeManager.StolenNoHurt)
					{
						AppManager.Instance.ModeManager.GoalFlag[i] = true;
				    }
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
					if (AppManager.Instance.ModeManager.MissionTime < Data.TargetData[i].Num)
				    {
						MonoInstance<UIPlaying>.Instance.aimBlackBoard.ShowCheck(i);
				    }
					else
					{
						MonoInstance<UIPlaying>.Instance.aimBlackBoard.HideCheck(i);
					}
				}
				else if (Data.TargetData[i].Type == E_TargetType.NoFind)
				{
					// The NoFind check object is toggled directly rather than through ShowCheck or
					// HideCheck.
					if (AppManager.Instance.ModeManager.StolenNoHurt)
				    {
						MonoInstance<UIPlaying>.Instance.aimBlackBoard.Check[i].SetActiveRecursively(true);
				    }
					else
					{
						MonoInstance<UIPlaying>.Instance.aimBlackBoard.Check[i].SetActiveRecursively(false);
					}
				}
			}
		}
	}
}
