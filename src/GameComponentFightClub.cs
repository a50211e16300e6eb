/*
 * Runs the fight-club mode as a series of enemy waves. Entries in FightClubData share a wave when
 * they have the same GroupId. CreateFightClub spawns group 0, and Update advances to the next
 * group once no non-player active agent is alive. After the highest group is cleared, Update sets
 * ModeManager.GameIsOver, which ModeFightClub polls to end the mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
	
public class GameComponentFightClub : GameComponent
{	
	private bool IsFight;
	private bool IsWait = false;
	private int nowStep;
	/// <summary>
	/// Highest GroupId in the data. The fight ends when nowStep goes past it.
	/// </summary>
	private int maxStep;
	private List<GameObject> Agents;

	private FightClubData Data;

	public override void HandleModeScene (GameMode mode)
	{
	}	

	public override void HandleModeLeave (GameMode mode)
	{	
		if (mode is GameModeFightClub) {
			IsFight = false;
			IsWait = false;
			StopAllCoroutines();
			Mission.Instance.ReturnAllAgent();
		}
	}

	public override void HandleModeEnter (GameMode mode)
	{

	}
	
	public override void HandleModeStart (GameMode mode)
	{		
		if (mode is GameModeFightClub) {			
			this.CreateFightClub((mode as GameModeFightClub).Data);		
		}			
	}	

	public override void InitNormal ()
	{		
	
	}

	void Update ()
	{		
		if (IsWait) {
			return;	
		}		
		if (IsFight) {
			this.Agents = Mission.Instance.GetActiveAgents ();
			for(int i = 0 ; i < this.Agents.Count; i++){
				AgentHuman agent = Agents [i].GetComponent<AgentHuman> ();
				if(agent == Player.Instance.Owner){
					continue;
				}
				// Any living non-player agent means the current wave is still going, so this
				// frame's check ends here.
				if(agent.IsAlive){
					return;
				}						
			}

			nowStep++;					
			if (nowStep > maxStep) {
				IsFight = false;
				
				AppManager.Instance.ModeManager.GameIsOver = true;

				return;
			}		
			// IsWait is set before the first yield, which keeps later frames from raising nowStep
			// again during the one-second delay.
			StartCoroutine(KillAllStep());						 						
		}
	}

	IEnumerator KillAllStep ()
	{
		IsWait = true;

		yield return new WaitForSeconds(1.0f);
		
		Mission.Instance.ReturnAllAgent ();
			
		IsWait = false;	
		MonoInstance<UIPlaying>.Instance.ShowDialogText("Next Wave!");

		int len = Data.Enmeys.Length;
		for(int i= 0 ; i < len;i++){
			// Spawns the entries in group nowStep. Each gets its array index as its enemy id and
			// is flagged always-alive.
			if(Data.GroupId[i] == nowStep){
				GameObject obj = Manager.SpawnEnemy (Data.Enmeys[i]);
				if (obj != null) {
					obj.GetComponent<AgentHuman> ().BlackBoard.AttckTypeEnemyId = i;
					
					Data.Enmeys[i].IsAlwaysAlive = true;	
				}				
			}			
		}	
	}

	private void CreateFightClub (FightClubData Data)
	{		
		// Clears existing agents before the first wave spawns.
		Mission.Instance.ReturnAllAgent ();
		this.IsFight = true;
		this.Data = Data;
		this.nowStep = 0;
		this.maxStep = 0;
		
		int len = Data.Enmeys.Length;
		for(int i= 0 ; i < len;i++){
			if(this.maxStep < Data.GroupId[i]){
				this.maxStep = Data.GroupId[i];
			}
		}
				
		
		for(int i= 0 ; i < len;i++){
			if(Data.GroupId[i] == 0){
				GameObject obj = Manager.SpawnEnemy (Data.Enmeys[i]);
				if (obj != null) {
					obj.GetComponent<AgentHuman> ().BlackBoard.AttckTypeEnemyId = i;
					
					Data.Enmeys[i].IsAlwaysAlive = true;	
				}				
			}
			
		}		
	}	
}	
