/*
 * Collect mode state. Each frame it shows the CollectNum/lenNum counter and fires EndAction once
 * when the count reaches lenNum. It also points the UI arrow at a collect object from
 * GameComponentCreateObj, refreshing the target every three seconds or whenever the count changes.
 */
using UnityEngine;

public class ModeCollect : ModeState
{
	int lenNum ;
	private CollectData Data ;
	private bool isOver;
	private int preNum;
	private float fTime;
	private Vector3 arrowPos;
	
	public ModeCollect(GameManager manager) : base (manager)
	{		
	}
	
	public override void OnActivate (GameMode mode)
	{
		base.OnActivate (mode);
	}
	
	protected override void Initialize (GameMode mode)
	{	
		Debug.Log("Initalize:"+mode);
		base.Initialize (mode);
		// The count is reset here, so each run starts at zero.
		AppManager.Instance.ModeManager.CollectNum = 0;
		Data = (mode as GameModeCollect).Data;
		lenNum = (mode as GameModeCollect).Data.lenNum;
		StepData = (mode as GameModeCollect).Data.StepData;
		NpcPos = (mode as GameModeCollect).Data.NpcPos;	
		isOver = false;
	}
	
	public override void Update(){
		base.Update ();
		
		MonoInstance<UIPlaying>.Instance.collectLabelInfo.text = "Current: " + AppManager.Instance.ModeManager.CollectNum + "/" + lenNum ;
		
		// isOver keeps EndAction from firing again on later frames while the count stays at or
		// above lenNum.
		if(AppManager.Instance.ModeManager.CollectNum >= lenNum && !isOver){
			isOver = true;
		
			EndAction();								
		} 
		
		UpdateMode();
	}


	private void UpdateMode(){

		fTime += Time.deltaTime;
	
		// Collecting an item changes CollectNum away from preNum, which refreshes the arrow target
		// at once instead of waiting out the three seconds.
		if(fTime > 3.0f || preNum != AppManager.Instance.ModeManager.CollectNum){
			fTime = 0;
			arrowPos = GameManager.Instance.GameComponentCreateObj.GetCollectObj();
			
		}
		MonoInstance<UIPlaying>.Instance.SetArrow(arrowPos);
		preNum = AppManager.Instance.ModeManager.CollectNum;
	}

	public override void EndGoal(){
		
		if (Data.TargetData != null) {					
			for (int i = 0; i < Data.TargetData.Length; i++) {	
				
				if(Data.TargetData [i].Type == E_TargetType.Time){
					// Met only when missionTime is strictly below Num.
					if(missionTime < Data.TargetData [i].Num){
						AppManager.Instance.ModeManager.GoalFlag[i] = true;	
					}
				}
			}	
		}
	}
	
	public override void UpdateGoal(){
		
		if (Data.TargetData != null) {	
			for (int i = 0; i < Data.TargetData.Length; i++) {	
				
				if(Data.TargetData [i].Type == E_TargetType.Time){
					
					if(missionTime < Data.TargetData[i].Num){
						MonoInstance<UIPlaying>.Instance.aimBlackBoard.ShowCheck(i);	
					}else{
						MonoInstance<UIPlaying>.Instance.aimBlackBoard.HideCheck(i);	
					}
				}
			}
		}		
	}
}
