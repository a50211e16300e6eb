/*
 * Runs a movement mission. Each frame it points the on-screen arrow at the current destination,
 * and it scores mission targets against counters kept on the shared ModeManager. OnActivate copies
 * the mode's data and target scene id, and GameStart clears the enemy-hit counter and both goal
 * flags. Update chooses one of three arrow routines from the mission's move type. While the
 * mission plays, UpdateGoal shows or hides each target's check mark; at the end, EndGoal sets the
 * matching goal flag.
 */
using UnityEngine;
using System;
public class ModeMove : ModeState
{
	private MoveData Data;
	private int sceneId;
	/// <summary>
	/// Seconds since the cached arrow position was last refreshed, used by the Game and Buy arrow
	/// routines.
	/// </summary>
	private float fTime;
	/// <summary>
	/// Cached arrow target, refreshed only when fTime passes 3 seconds, so those destinations are
	/// looked up about every 3 seconds rather than every frame.
	/// </summary>
	private Vector3 arrowPos;
	
	public ModeMove (GameManager manager) : base(manager)
	{
		
	}
	
	public override void OnActivate(GameMode mode)
	{
		base.OnActivate(mode);
		this.StepData = (mode as GameModeMove).Data.StepData;
		this.NpcPos = (mode as GameModeMove).Data.NpcPos;
		this.Data = (mode as GameModeMove).Data;
		// The scene enum value is later compared with Application.loadedLevel, so each scene's
		// enum value must match its build index.
		sceneId = (int)Data.SceneType;
		// Starting far above 3 makes the first arrow update refresh arrowPos at once instead of
		// pointing at a zero vector for 3 seconds.
		fTime = 1000;		
	}
	
	public override void GameStart (Action action)
	{
		base.GameStart (action);
		 
		 AppManager.Instance.ModeManager.MoveEnmeyNum = 0;
		// EndGoal writes GoalFlag[i] by target position, so the two slots cover at most two
		// targets.
		AppManager.Instance.ModeManager.GoalFlag = new bool[2];
		AppManager.Instance.ModeManager.GoalFlag[0] = false;
		AppManager.Instance.ModeManager.GoalFlag[1] = false;
	}
	
	public override void Update ()
	{
		base.Update ();
		// A move type other than these three leaves the arrow untouched.
		if (Data.MoveType == E_MoveModeType.GAIN)
		{
			UpdateGainArrow();
		}
		else if (Data.MoveType == E_MoveModeType.BUY)
		{
			UpdateBuyArrow();
		}
		else if (Data.MoveType == E_MoveModeType.Game)
		{
			UpdateGameArrow();
		}
	}
	
	/// <summary>
	/// Only sets flags to true and relies on GameStart having cleared them. A Time target passes
	/// when MissionTime is strictly below Num. A MoveHit target passes once the hit count reaches
	/// Num; for example, with Num 3, three hits pass.
	/// </summary>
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
				else if (Data.TargetData[i].Type == E_TargetType.MoveHit)
				{
					if (AppManager.Instance.ModeManager.MoveEnmeyNum >= Data.TargetData[i].Num)
					{
						AppManager.Instance.ModeManager.GoalFlag[i] = true;
				    }
				}
			}
		}
	}
	
	/// <summary>
	/// Uses the same tests as EndGoal, but toggles the check mark on every call, so a time check
	/// disappears as soon as MissionTime reaches its limit.
	/// </summary>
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
				else if (Data.TargetData[i].Type == E_TargetType.MoveHit)
				{
					if (AppManager.Instance.ModeManager.MoveEnmeyNum >= Data.TargetData[i].Num)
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
	
	void UpdateGameArrow()
	{
		fTime += Time.deltaTime;
		if (fTime > 3)
		{
			fTime = 0;
			arrowPos = GameManager.Instance.GetGamePos();
		}
		MonoInstance<UIPlaying>.Instance.SetArrow(arrowPos);
		// The flag is cleared first so that the leave, fail or end handling runs once per
		// game-over, not on every following frame.
		if (AppManager.Instance.ModeManager.GameIsOver == true)
		{
			AppManager.Instance.ModeManager.GameIsOver = false;
			GameManager.Instance.GameComponentCreateObj.GameLeave();
			
			// A score below 1000 fails the mission; exactly 1000 or more ends it through EndAction
			// when one is set.
			if (AppManager.Instance.ModeManager.GameScore < 1000)
			{
				GameManager.Instance.GameComponentMode.MissionFailInUI();
			}
			else if (EndAction != null)
			{
				EndAction();
			}
		}
	}
	
	
	void UpdateBuyArrow()
	{
		// With MoveNum 0 the arrow leads to the shop, and with MoveNum 1 it leads to the NPC at
		// NpcPos[3]. Any other value leaves the arrow where it was.
		if (AppManager.Instance.ModeManager.MoveNum == 0)
		{
			fTime += Time.deltaTime;
			if (fTime > 3)
			{
				fTime = 0;
				arrowPos = GameManager.Instance.GetShopPos();
			}
			MonoInstance<UIPlaying>.Instance.SetArrow(arrowPos);
		}
		else if (AppManager.Instance.ModeManager.MoveNum == 1)
		{
			MonoInstance<UIPlaying>.Instance.SetArrow(Data.NpcPos[3].transform.position);
		}
	}
	
	void UpdateGainArrow()
	{
		// portalIndex stays -1 when the arrow points at a mission object or NPC rather than a
		// portal, so no portal is activated below.
		int portalIndex = -1;
		// On the outbound leg the arrow shows the mission object if its scene is already loaded.
		// Otherwise it shows the portal toward that scene: from SCHOOL, Portal[3] leads to
		// CLASSROOM and Portal[2] to DORM, and every other case uses Portal[0].
		if (AppManager.Instance.ModeManager.MoveNum == 0)
		{
			if (sceneId == Application.loadedLevel)
			{
				MonoInstance<UIPlaying>.Instance.SetArrow(Data.Objs[0].transform.position);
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
		else if (AppManager.Instance.ModeManager.MoveNum == 1)
		{
			// On the return leg LevelNum picks the route. At level 1, the arrow shows Portal[0]
			// while still in the mission's scene and the NPC elsewhere. At level 0, it shows the
			// NPC in GROUND and Portal[0] everywhere else.
			if (AppManager.Instance.ModeManager.LevelNum == 1)
			{ 
				if (sceneId == Application.loadedLevel)
				{
					portalIndex = 0;
					MonoInstance<UIPlaying>.Instance.SetArrow(GameManager.Instance.Portal[0].transform.position);
				}
				else
				{
					MonoInstance<UIPlaying>.Instance.SetArrow(Data.NpcPos[3].transform.position);
				}
			}
			else if (AppManager.Instance.ModeManager.LevelNum == 0)
			{
				if (Application.loadedLevel == (int)E_SceneType.GROUND)
				{
					MonoInstance<UIPlaying>.Instance.SetArrow(Data.NpcPos[3].transform.position);
				}
				else
				{
					portalIndex = 0;
					MonoInstance<UIPlaying>.Instance.SetArrow(GameManager.Instance.Portal[0].transform.position);
				}
			 }
		}
		// The portal the arrow points at is switched on if it is inactive, so the player can
		// always use it. This uses Unity's legacy active/SetActiveRecursively API.
		if (portalIndex != -1 && !GameManager.Instance.Portal[portalIndex].gameObject.active)
		{
			GameManager.Instance.Portal[portalIndex].gameObject.SetActiveRecursively(true);	
		}
	}
}
