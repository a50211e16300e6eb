/*
 * Attack mode state. It loads the step and NPC data, resets the attack counters in GameStart, and
 * ends through EndAction once GameComponentAttack sets GameIsOver. Goals are checked with Judge:
 * UpdateGoal shows or hides each goal's check mark, and EndGoal sets GoalFlag for each goal that
 * is met.
 */
using UnityEngine;

public class ModeAttack : ModeState
{	
	private AttackData Data ;
	
	public ModeAttack (GameManager manager) : base (manager)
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
		
		this.Data = (mode as GameModeAttack).Data;
		StepData = (mode as GameModeAttack).Data.StepData;
		NpcPos = (mode as GameModeAttack).Data.NpcPos;		
	}


	public override void GameStart (System.Action action)
	{
		base.GameStart (action);	

		// These counters feed Judge and the attack counter label. They start at zero, and
		// AttackNoBat starts true.
		AppManager.Instance.ModeManager.AttackDodgeNum = 0;
		AppManager.Instance.ModeManager.AttackNoBat = true;
		AppManager.Instance.ModeManager.AttackSlingAllNum = 0;
		AppManager.Instance.ModeManager.AttackSlingTargetNum = 0;
		AppManager.Instance.ModeManager.AttackNum = 0;
	}

	public override void Update(){
		base.Update ();

		if(AppManager.Instance.ModeManager.GameIsOver){
			Debug.Log("fff:(");
				// The flag is cleared before EndAction, so the end runs once per Over.
				AppManager.Instance.ModeManager.GameIsOver = false;					
				EndAction();								
		}
	}

	public override void EndGoal(){
		
		if (this.Data.TargetData != null) {			
			
			for (int i = 0; i < this.Data.TargetData.Length; i++) {	
				
				if (Judge(this.Data.TargetData [i].Type,i)) {	
					
					AppManager.Instance.ModeManager.GoalFlag [i] = true;					
				}
			}
		}
	}
	
	public override void UpdateGoal(){
		
		if (this.Data.TargetData != null) {		
			
			for (int i = 0; i < this.Data.TargetData.Length; i++) {	
			
				if (Judge(this.Data.TargetData [i].Type,i)) {	
					
					MonoInstance<UIPlaying>.Instance.aimBlackBoard.ShowCheck(i);					
				} else {	
					
					MonoInstance<UIPlaying>.Instance.aimBlackBoard.HideCheck(i);					
				}
			}
		}
	}

	/// <summary>
	/// Returns whether goal i is met. Num is either an absolute count or a percentage.
	/// </summary>
	private bool Judge(E_TargetType type,int i){


		
		if(type == E_TargetType.Time){
			// The time must be strictly below Num.
			if(missionTime < this.Data.TargetData [i].Num){
				return true;
			}else{
				return false;	
			}
		}else if(type == E_TargetType.AttackPlayerHp){
			// Num is a percentage. For example, Num 50 needs HealthPercent of at least 0.5.
			if(Player.Instance.Owner.HealthPercent >= this.Data.TargetData[i].Num / 100.0f){
				return true;
			}else{
				return false;	
			}
		}else if(type == E_TargetType.ProtectTargetHp){
			// Counts as met when no protected agent exists.
			if(GameManager.Instance.GameComponentAttack.protectAI == null){
				return true;	
			}
			if(GameManager.Instance.GameComponentAttack.protectAI.HealthPercent >= this.Data.TargetData[i].Num / 100.0f){
				return true;
			}else{
				return false;	
			}
		}else if(type == E_TargetType.AttackDodogeNum){
			if(AppManager.Instance.ModeManager.AttackDodgeNum >= this.Data.TargetData[i].Num){
				return true;
			}else{
				return false;	
			}
		}else if(type == E_TargetType.AttackSlingNum){
			if(AppManager.Instance.ModeManager.AttackSlingTargetNum >= this.Data.TargetData[i].Num){
				return true;
			}else{
				return false;	
			}
		}else if(type == E_TargetType.AttackNoBat){
			if(AppManager.Instance.ModeManager.AttackNoBat){
				return true;
			}else{
				return false;	
			}
		}else if(type == E_TargetType.AttackSlingRatio){
			// With no sling shots the ratio is undefined, so the goal fails.
			if(AppManager.Instance.ModeManager.AttackSlingAllNum == 0){
				return false;	
			}
			// For example, 3 hits out of 4 gives 0.75, which meets Num 70 (0.70).
			if(AppManager.Instance.ModeManager.AttackSlingTargetNum * 1.0f/ AppManager.Instance.ModeManager.AttackSlingAllNum  >= this.Data.TargetData[i].Num / 100.0f){
				return true;	
			}else{
				return false;	
			}
		} else if(type == E_TargetType.AttackNoTakeDownOther){
			// Met while AttackNum is 0 or 1.
			if(AppManager.Instance.ModeManager.AttackNum <= 1){
				return true;	
			}else{
				return false;	
			}
		}
		else {
			Debug.Log("Attack Type:" + type + "No Find");
			return false; 
		}	
	}
	
}
