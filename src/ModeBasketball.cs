/*
 * Basketball mode state. It forces the player to Boxing when the player holds a weapon, makes the
 * player inactive for the game and active again on deactivate, and ends through EndAction on
 * GameIsOver. BasketRatio goals pass when the ratio times 100 reaches Num.
 */
using UnityEngine;

public class ModeBasketball : ModeState
{	
	private BasketballData Data;
	
	public ModeBasketball(GameManager manager) : base (manager)
	{		
	}
	
	protected override void Initialize (GameMode mode)
	{	
		base.Initialize (mode);
		
		this.Data = (mode as GameModeBasketball).Data;
		StepData = (mode as GameModeBasketball).Data.StepData;
		NpcPos = (mode as GameModeBasketball).Data.NpcPos;

		// The switch is requested through the Desires weapon type and the WeaponChange world-state
		// property, not done directly.
		if(Player.Instance.Owner.WeaponsComponent.CurrentWeapon != E_WeaponType.None){
			Player.Instance.Owner.BlackBoard.Desires.WeaponType = E_WeaponType.Boxing;
			Player.Instance.Owner.WorldState.SetWSProperty ( E_PropKey.WeaponChange, true);
		}
	}	
	
	public override void Update(){
		base.Update ();
		
		if(AppManager.Instance.ModeManager.GameIsOver){
			AppManager.Instance.ModeManager.GameIsOver = false;
			
			EndAction();							
		}
	}
	
	public override void GameStart (System.Action action)
	{
		base.GameStart (action);		
		// OnDeactivate undoes this with SetActive.
		Player.Instance.SetUnActive();	
	}
	
	public override void OnDeactivate ()
	{
		base.OnDeactivate ();

		Player.Instance.SetActive();
	}	

	public override void EndGoal(){
		
		if (this.Data.TargetData != null) {					
			for (int i = 0; i < this.Data.TargetData.Length; i++) {	
				
				// For example, a BasketRatio of 0.6 gives 60, which meets Num 60.
				if(this.Data.TargetData [i].Type == E_TargetType.BasketRatio && AppManager.Instance.ModeManager.BasketRatio * 100.0f >= this.Data.TargetData[i].Num){
					AppManager.Instance.ModeManager.GoalFlag[i] = true;	
				}
			}
		}
	}
	
	public override void UpdateGoal(){
		
		if (this.Data.TargetData != null) {					
			for (int i = 0; i < this.Data.TargetData.Length; i++) {	
				
				if(this.Data.TargetData [i].Type == E_TargetType.BasketRatio){
					
					if(AppManager.Instance.ModeManager.BasketRatio * 100.0f >= this.Data.TargetData[i].Num){
						MonoInstance<UIPlaying>.Instance.aimBlackBoard.ShowCheck(i);	
					}else{
						MonoInstance<UIPlaying>.Instance.aimBlackBoard.HideCheck(i);	
					}
				}
			}
		}
	}
}
