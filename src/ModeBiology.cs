/*
 * Biology mode state that ends through EndAction when GameIsOver is set.
 */
using UnityEngine;

public class ModeBiology : ModeState {
	public ModeBiology(GameManager manager) : base(manager) {
		
	}
	
	protected override void Initialize(GameMode mode) {		
		base.Initialize(mode);
		// Only when MainNum is 4, it replaces the steps with a talk step (Id 5) followed by the
		// mission step, and takes NpcPos from the mode data.
		if(AppManager.Instance.ModeManager.MainNum == 4){
			StepData = new StepData[2];		
			StepData[0] = new StepData();
			StepData[0].Type = E_StepType.TALK;		
			StepData[0].Id = 5;
			
			StepData[1] = new StepData();
			StepData[1].Type = E_StepType.MISSION;
		
			NpcPos = (mode as GameModeBiology).Data.NpcPos;
		}
	}
	
	public override void Reset() {		
		base.Reset();
		
	}
	
	public override void Update() {		
		base.Update();
		
		if(AppManager.Instance.ModeManager.GameIsOver){		
			AppManager.Instance.ModeManager.GameIsOver = false;
			EndAction();
		}
	}
}
