/*
 * Runs the attack-mode mission: on mode start it loads an optional per-level wall, spawns the
 * enemies listed in the mode's AttackData, and tags each one with its array index. Each frame
 * Update checks the win rule for the chosen attack type against the agents that Mission reports as
 * active, and keeps the on-screen counter current. Once a rule is met, AttackEnd stops the checks
 * and, two seconds later, Over sets ModeManager.GameIsOver, which the mode state polls. Leaving
 * the mode cancels the pending wave and the delayed Over, then returns all agents.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
	
public class GameComponentAttack : GameComponent
{	
	E_AttackDataType attackType;
	private int targetId;
	/// <summary>
	/// Current wave for KillAll. It is compared with GroupId values and with maxStep, which is the
	/// highest GroupId in the data.
	/// </summary>
	private int nowStep;
	private int maxStep;
	private AttackData Data;
	private int targetNum;
	private List<GameObject> Agents;
	/// <summary>
	/// True while a KillAll wave change is pending, so Update skips every check during the
	/// one-second delay.
	/// </summary>
	private bool IsWait;
	/// <summary>
	/// The enemy at index 0 in ProtectTarget mode. ModeAttack.Judge reads its HealthPercent for the
	/// ProtectTargetHp goal.
	/// </summary>
	public AgentHuman protectAI;
	private bool IsAttack = false;
	/// <summary>
	/// Number of enemy entries spawned at once for KillSpec, KillPatrol and KillBoss. KillPatrol
	/// uses it to work out how many enemies are gone.
	/// </summary>
	private int EnemyNum;
	private GameObject WallObj;

	/// <summary>
	/// Denominator of the counter label: the total enemy entries for KillAll, or TargetNum for
	/// KillPatrol.
	/// </summary>
	private int infoAll;

	public override void HandleModeScene (GameMode mode)
	{
	}	

	/// <summary>
	/// Undoes what CreateAttack set up: stops a pending wave and the delayed Over, clears the
	/// always-alive flag on every enemy entry of the mode left, returns spawned agents and destroys
	/// the level wall.
	/// </summary>
	public override void HandleModeLeave (GameMode mode)
	{	
		if (mode is GameModeAttack) {
			IsAttack = false;
			// Cleared so that a later run's Update is not blocked by a wave change that
			// StopAllCoroutines cut off.
			IsWait = false;
			StopAllCoroutines();
			CancelInvoke("Over");
			SpawnPointEnemy[] enemies = (mode as GameModeAttack).Data.Enmeys;
			for (int i = 0; i < enemies.Length; i++) {
					enemies[i].IsAlwaysAlive = false;
			}			

			Mission.Instance.ReturnAllAgent();

			if (WallObj != null) {
				GameObject.Destroy(WallObj);
				WallObj = null;
			}
		}
	}

	public override void HandleModeEnter (GameMode mode)
	{
		if (mode is GameModeAttack) {
			Mission.Instance.ReturnAllAgent();
		}
	}
	
	public override void HandleModeStart (GameMode mode)
	{		
		if (mode is GameModeAttack) {			
			// Non-special attack data starts on every mode start. Special data starts only when
			// ModeManager reports a scene change.
			if (!(mode as GameModeAttack).Data.IsSpical) {				
				this.CreateAttack((mode as GameModeAttack).Data);
			} else {
				if (AppManager.Instance.ModeManager.IsChangeScene) {
					this.CreateAttack((mode as GameModeAttack).Data);	
				}
			}
		}			
	}	

	public override void InitNormal ()
	{		
	
	}

	void Over(){
		Debug.Log("Over");
		Mission.Instance.ReturnAllAgent();
		AppManager.Instance.ModeManager.GameIsOver = true;
	}

	void AttackEnd(){
		// Over runs two seconds after the win. Clearing IsAttack at once stops Update from calling
		// AttackEnd again on later frames.
		Invoke("Over",2f);		

		IsAttack = false;
	}
	
	void Update ()
	{		
		// Both the wave-change delay and a finished attack skip all checks.
		if (IsWait) {
			return;	
		}		
		if (IsAttack) {
			UpdateInfo();
			// KillSpec wins once the tagged target is found among the active agents but no longer
			// alive. CreateAttack sets targetId to the last enemy index.
			if (attackType == E_AttackDataType.KillSpec) {
				this.Agents = Mission.Instance.GetActiveAgents ();
				for (int i = 0; i < Agents.Count; i++) {
					AgentHuman agent = Agents [i].GetComponent<AgentHuman> ();
					if (!agent.IsAlive && agent.BlackBoard.AttckTypeEnemyId == targetId) {	
						MonoInstance<UIPlaying>.Instance.collectLabelInfo.text = "Current: 1/1";

						this.AttackEnd ();
						return;
					}
				}	
			} else if (attackType == E_AttackDataType.KillAll) {
				this.Agents = Mission.Instance.GetActiveAgents ();
				// The wave counts as cleared when at most one active agent remains, the same test
				// KillBoss marks as the player remaining. With GroupIds {0,0,1,2}, maxStep is 2:
				// groups 1 and 2 spawn in turn, and the next clear makes nowStep 3, which is more
				// than 2 and ends the attack.
				if (this.Agents.Count <= 1) {
					
					this.nowStep++;					
					if (this.nowStep > this.maxStep) {
						this.AttackEnd ();
						return;
					}
					// StartCoroutine runs KillAllStep up to its first yield, so IsWait is already
					// true on the next frame and nowStep is raised only once per wave.
					StartCoroutine(KillAllStep());
				} 				
			}	 else if (attackType == E_AttackDataType.KillBoss) {				
				this.Agents = Mission.Instance.GetActiveAgents ();
				if (this.Agents.Count <= 1) {//player remain
					MonoInstance<UIPlaying>.Instance.collectLabelInfo.text = "Current: 1/1";
					this.AttackEnd ();
					IsAttack = false;
					
					return;
				}
			}	 else if (attackType == E_AttackDataType.KillPatrol) {
				this.Agents = Mission.Instance.GetActiveAgents ();

				// Kills are counted as EnemyNum + 1 - active agents, where the 1 is the player.
				// For example, with 5 enemies spawned and 3 active agents left, 5 + 1 - 3 = 3
				// kills, which ends a target of 3.
				if (EnemyNum + 1 - Agents.Count >= targetNum) {
					this.AttackEnd ();
					return;
				}
				
			} else if (attackType == E_AttackDataType.ProtectTarget) {
				int countLive = 0;
				this.Agents = Mission.Instance.GetActiveAgents ();

				// Skips the player. The protected agent drives the progress bar, and the other
				// living agents count only while their SeeEnemy world-state flag is set.
				for(int i = 0 ; i < this.Agents.Count; i++){
					AgentHuman agent = Agents [i].GetComponent<AgentHuman> ();
					if(agent == Player.Instance.Owner){
						continue;
					}
					if(agent.BlackBoard.IsProtect){
						MonoInstance<UIPlaying>.Instance.aimBlackBoard.SetProtectProgress(agent.HealthPercent);
					}else if(agent.IsAlive){
						if(agent.WorldState.GetWSProperty(E_PropKey.SeeEnemy).GetBool()){
							countLive++;
						}
					}					
				}

				// ProtectStop stays true as long as at least one attacker currently sees an enemy.
				if(countLive > 0){
					AppManager.Instance.ModeManager.ProtectStop = true;
				}else{
					AppManager.Instance.ModeManager.ProtectStop = false;
				}				

			} 
		}
	}

	IEnumerator KillAllStep ()
	{
		IsWait = true;

		yield return new WaitForSeconds(1.0f);
		
		print ("sx");
		// The cleared wave's agents are returned before the next group spawns.
		Mission.Instance.ReturnAllAgent ();
			

		IsWait = false;
		MonoInstance<UIPlaying>.Instance.ShowDialogText("Next Wave!");

		int len = Data.Enmeys.Length;
		// Spawns only the entries whose GroupId equals the new step. Each agent gets its index as
		// its enemy id, and its entry is flagged always-alive.
		for(int i= 0 ; i < len;i++){
			if(Data.GroupId[i] == nowStep){
				GameObject obj = Manager.SpawnEnemy (Data.Enmeys [i]);
				if (obj != null) {
					obj.GetComponent<AgentHuman> ().BlackBoard.AttckTypeEnemyId = i;
	
					Data.Enmeys[i].IsAlwaysAlive = true;	
				}				
			}			
		}	
	}

	private void CreateAttack (AttackData Data)
	{
		// Protect flags are reset for every attack type. Only ProtectTarget sets IsProtect again
		// below.
		AppManager.Instance.ModeManager.IsProtect = false;
		AppManager.Instance.ModeManager.ProtectStop = false;
		this.Data = Data;
		// The wall prefab path ends in the level number. If no such resource exists, no wall is
		// created and HandleModeLeave has nothing to destroy.
		GameObject wallPrefab = Resources.Load("Mode/Wall/Wall" + AppManager.Instance.ModeManager.LevelNum) as GameObject;
		if(wallPrefab != null){
			WallObj = GameObject.Instantiate(wallPrefab) as GameObject;
		}
	
		// Clears the always-alive flag on every entry, so only entries that spawn successfully
		// below are set again.
		for (int i = 0; i < Data.Enmeys.Length; i++) {
			Data.Enmeys[i].IsAlwaysAlive = false;
		}
		
		attackType = Data.AttackType;
		if(attackType == E_AttackDataType.KillSpec){
			targetId =  Data.Enmeys.Length -1 ;
		}else if(attackType == E_AttackDataType.KillAll){
			this.nowStep = 0;
			this.maxStep = 0;
			
			int len = Data.Enmeys.Length;
			for(int i= 0 ; i < len;i++){
				if(this.maxStep < Data.GroupId[i]){
					this.maxStep = Data.GroupId[i];
				}
			}		
		}else if(attackType == E_AttackDataType.KillPatrol){
			this.targetNum = Data.TargetNum;			
		}
		
		Debug.Log("init xx");
		// Returns any agents still active before this attack's enemies spawn, so the active-agent
		// counts in Update cover only this attack.
		Mission.Instance.ReturnAllAgent ();

		this.IsAttack = true;
		
		// These three types spawn every entry at once. KillAll spawns only group 0, and later
		// groups come from KillAllStep.
		if(Data.AttackType == E_AttackDataType.KillSpec || Data.AttackType == E_AttackDataType.KillPatrol || Data.AttackType == E_AttackDataType.KillBoss){
				EnemyNum = Data.Enmeys.Length;
				for(int i= 0 ; i < EnemyNum;i++){
				
					GameObject obj = Manager.SpawnEnemy (Data.Enmeys[i]);
					if (obj != null) {
						obj.GetComponent<AgentHuman> ().BlackBoard.AttckTypeEnemyId = i;

						Data.Enmeys[i].IsAlwaysAlive = true;	
					}				
						
				}
		}else if(Data.AttackType == E_AttackDataType.KillAll){
				int len = Data.Enmeys.Length;
				for(int i= 0 ; i < len;i++){
					if(Data.GroupId[i] == 0){
						GameObject obj = Manager.SpawnEnemy (Data.Enmeys[i]);
						if (obj != null) {
							obj.GetComponent<AgentHuman> ().BlackBoard.AttckTypeEnemyId = i;
	
							Data.Enmeys[i].IsAlwaysAlive = true;	
						}				
					}
						
				}
		}else if(Data.AttackType == E_AttackDataType.ProtectTarget){
				AppManager.Instance.ModeManager.IsProtect = true;

				int len = Data.Enmeys.Length;
				for(int i= 0 ; i < len;i++){
					GameObject obj = Manager.SpawnEnemy (Data.Enmeys[i]);
					if (obj != null) {
						obj.GetComponent<AgentHuman> ().BlackBoard.AttckTypeEnemyId = i;						

						// Entry 0 becomes the protected agent, with its current and maximum health
						// set to three times its spawned Health. Each later entry has its sensor
						// pointed at that agent.
						if(i == 0){
							protectAI = obj.GetComponent<AgentHuman>();
							obj.GetComponent<AgentHuman> ().BlackBoard.IsProtect = true;

							float baseHealth = obj.GetComponent<AgentHuman> ().BlackBoard.Health ;
							obj.GetComponent<AgentHuman> ().BlackBoard.Health = baseHealth * 3;
							obj.GetComponent<AgentHuman> ().BlackBoard.BaseSetup.MaxHealth = baseHealth * 3;
						}else{
							obj.GetComponent<AgentHuman> ().SetSensorTarget(protectAI);
						}
						Data.Enmeys[i].IsAlwaysAlive = true;	
	
					}				
						
				}
		}

		InitInfo(Data);
	}

	private void InitInfo(AttackData Data){
		if(Data.AttackType == E_AttackDataType.ProtectTarget){
			// The attack info panel is hidden only for ProtectTarget.
			AppManager.Instance.ModeManager.AttackShowInfo = false;
		}else{
			AppManager.Instance.ModeManager.AttackShowInfo = true;
		}

		if(Data.AttackType == E_AttackDataType.KillSpec){
			MonoInstance<UIPlaying>.Instance.collectLabelInfo.text = "Current: " + 0 + "/" + 1 ;
		}else if(Data.AttackType == E_AttackDataType.KillBoss){
			MonoInstance<UIPlaying>.Instance.collectLabelInfo.text = "Current: " + 0 + "/" + 1 ;
		}else if(Data.AttackType == E_AttackDataType.KillAll){
			infoAll = Data.Enmeys.Length;
			MonoInstance<UIPlaying>.Instance.collectLabelInfo.text = "Current: " + 0 + "/" + infoAll ;
		}else if(Data.AttackType == E_AttackDataType.KillPatrol){
			infoAll = Data.TargetNum;
			MonoInstance<UIPlaying>.Instance.collectLabelInfo.text = "Current: " + 0 + "/" + infoAll ;
		}
	}

	private void UpdateInfo(){
		// Only KillAll and KillPatrol show a running count. It uses ModeManager.AttackNum, which
		// ModeAttack.GameStart resets to 0.
		if (Data.AttackType == E_AttackDataType.KillAll) {
			MonoInstance<UIPlaying>.Instance.collectLabelInfo.text = "Current: " + AppManager.Instance.ModeManager.AttackNum + "/" + infoAll ;
		}else if (Data.AttackType == E_AttackDataType.KillPatrol) {
			MonoInstance<UIPlaying>.Instance.collectLabelInfo.text = "Current: " + AppManager.Instance.ModeManager.AttackNum + "/" + infoAll ;
		}
	}
}	
