/*
 * Stages the fight tutorial. A bully threatens a victim during an opening talk, and the mission
 * ends three seconds after the bully is defeated. OnActivate builds a fixed two-step list (a
 * mission step, then talk 2), takes NpcPos entries 3 and 4 as step positions, spawns a wall prefab
 * and records the first-tutorial flag. GameStart hides and places the player, spawns both NPCs as
 * always-alive, starts talk 1 with EndTalk as its callback and switches the player to boxing.
 * OnDeactivate hides the tutorial menu, destroys the wall and clears IsFirstTutorial.
 */
using UnityEngine;
using System;
using Anim;
public class ModeTutorial : ModeState
{
	private NpcData Data;
	private GameObject victimNpc;
	private GameObject bullyNpc;
	private bool isTalk;
	private AgentHuman bully;
	private AgentHuman victim;
	private GameObject wallObj;
	public ModeTutorial (GameManager manager) : base(manager)
	{
		
	}
	
	bool isOver;
	bool isEndOver;
	float overTime;
	public override void OnActivate (GameMode mode)
	{	
		base.OnActivate (mode);
		Data = (mode as GameModeTutorial).Data;
		isOver = false;
		isEndOver = false;
		AppManager.Instance.ModeManager.ShowAttack = false;
		this.StepData = new StepData[2];
		this.StepData[0] = new StepData();
		this.StepData[0].Type = E_StepType.MISSION;
		this.StepData[1] = new StepData();
		this.StepData[1].Type = E_StepType.TALK;
		this.StepData[1].Id = 2;
		this.NpcPos = new GameObject[2];
		this.NpcPos[0] = Data.NpcPos[3];
		this.NpcPos[1] = Data.NpcPos[4];
		GameObject wallPrefab = Resources.Load("Mode/Wall/Tutorial1") as GameObject;
		wallObj = GameObject.Instantiate(wallPrefab) as GameObject;
		// The saved flag is set and written only the first time. The session flag IsFirstTutorial
		// then lets this run log its guide events, and it is cleared again in OnDeactivate.
		if (!AppManager.Instance.StoreManager.settingData.IsFirstTutorial)
		{
			AppManager.Instance.StoreManager.settingData.IsFirstTutorial = true;
			AppManager.Instance.IsFirstTutorial = true;
			AppManager.Instance.StoreManager.Save();			
		}
		MiniMapManager.Instance.HideAllArrow();
	}
	
	public override void GameStart (Action action)
	{
		base.GameStart (action);
		Player.Instance.SetUnActive();
		GameManager.Instance.SetPlayerPos(Data.NpcPos[0].transform.position, Data.NpcPos[0].transform.rotation);
		
		victimNpc = Manager.SpawnEnemy(Data.NpcPos[1].transform.position, Data.NpcPos[1].transform.rotation,E_EnemyType.SmartBoy);
		bullyNpc = Manager.SpawnEnemy(Data.NpcPos[2].transform.position, Data.NpcPos[2].transform.rotation,E_EnemyType.BullyBoy);
		
		victim = victimNpc.GetComponent<AgentHuman>();
		bully = bullyNpc.GetComponent<AgentHuman>();
		victim.BlackBoard.IsProtect = true;
		isTalk = true;
		ShellManager.Instance.ShowTalk(1,EndTalk);
		victim.BlackBoard.SpawnPointEnemy.IsAlwaysAlive = true;	
		bully.BlackBoard.SpawnPointEnemy.IsAlwaysAlive = true;	
		// The weapon switch is requested through the player's desires and world state rather than
		// applied directly.
		if (Player.Instance.Owner.WeaponsComponent.CurrentWeapon != E_WeaponType.Boxing)
		{
			Player.Instance.Owner.BlackBoard.Desires.WeaponType = E_WeaponType.Boxing;
			Player.Instance.Owner.WorldState.SetWSProperty(E_PropKey.WeaponChange,true);
		}
	}
	
	/// <summary>
	/// Ends the threat loop, puts the bully into its tutorial behaviour and shows the UI. On a
	/// first run it logs guide step 9, once per GuideFlag.
	/// </summary>
	void EndTalk()
	{
		isTalk = false;
		bully.SetTutorial();
		MonoInstance<UIPlaying>.Instance.ShowInit();
		if (AppManager.Instance.IsFirstTutorial)
		{
			int index = 9;
			if (!AppManager.Instance.GuideFlag[index])
			{
		        AppManager.Instance.GuideFlag[index] = true;
		        Platform.FlurryLogEventMap(FlurryTitle.Guide, FlurryEvent.Newbie, FlurryEvent.GuideArry[index]);
			}
		}
	}
	
	public void SetDefense()
	{
		bully.BlackBoard.SetDefense(100);
	}
	
	protected override void Initialize (GameMode mode)
	{
		base.Initialize (mode);
	}
	
	public override void Reset ()
	{
		base.Reset ();
	}
	
	public override void OnDeactivate ()
	{
		base.OnDeactivate ();
		ShellManager.Instance.TutorialMenu.Hide();
		GameObject.Destroy(wallObj);
		AppManager.Instance.IsFirstTutorial = false;
	}
	/// <summary>
	/// Countdown between scripted reactions. It starts at 0, so the first Update queues reactions
	/// at once.
	/// </summary>
	float talkTime = 0;
	public override void Update ()
	{
		base.Update ();
		if (isTalk)
		{
			// During the talk, the victim cowers and the bully threatens every 3 seconds;
			// afterwards, the victim alone cowers every 2 seconds.
			talkTime -= Time.deltaTime;
			if (talkTime < 0)
			{
				talkTime = 3;
				victim.BlackBoard.ActionAdd(AgentActionFactory.Create(AgentActionFactory.E_Type.Afraid));
				bully.BlackBoard.ActionAdd(AgentActionFactory.Create(AgentActionFactory.E_Type.Threat));
			}
		}
		else
		{
			talkTime -= Time.deltaTime;
			if (talkTime < 0)
			{
				talkTime = 2;
				victim.BlackBoard.ActionAdd(AgentActionFactory.Create(AgentActionFactory.E_Type.Afraid));
			}
			
		}
		
		// isOver latches when the bully dies. isEndOver makes the ending run only once, after more
		// than 3 seconds.
		if (!isOver && !bully.IsAlive)
		{
			isOver = true;
			overTime = 0;
		}
		if (!isEndOver && isOver)
		{
			overTime += Time.deltaTime;
			if (overTime > 3)
			{
				isEndOver = true;
				if (AppManager.Instance.IsFirstTutorial)
				{
					// On a first run, guide step 13 is logged, once per GuideFlag.
					int index = 13;
					if (!AppManager.Instance.GuideFlag[index])
					{
				        AppManager.Instance.GuideFlag[index] = true;
				        Platform.FlurryLogEventMap(FlurryTitle.Guide, FlurryEvent.Newbie, FlurryEvent.GuideArry[index]);
					}
				}
				MonoInstance<UIPlaying>.Instance.aimBlackBoard.Hide();
			    // Both spawned NPCs are returned before EndAction hands control back.
			    Mission.Instance.ReturnAgent(victimNpc);
			    Mission.Instance.ReturnAgent(bullyNpc);
			    EndAction();
			}
		}
	}
}
