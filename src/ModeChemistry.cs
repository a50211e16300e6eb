/*
 * Chemistry mode state that clears its step and NPC data on deactivate and ends on GameIsOver.
 */
using UnityEngine;

public class ModeChemistry : ModeState {
	public ModeChemistry(GameManager manager) : base(manager) {
		
	}
	
	protected override void Initialize(GameMode mode) {	
		base.Initialize(mode);
	}	
	
	public override void OnDeactivate()
	{
		base.OnDeactivate();
		
		this.StepData = null;
		this.NpcPos = null;
	}

	public override void Reset() {		
		base.Reset();		
	}
	
	public override void Update() {	
		base.Update();
		if(AppManager.Instance.ModeManager.GameIsOver){
			AppManager.Instance.ModeManager.GameIsOver = false;
			
			// EndAction is checked for null before it is called.
			if(EndAction != null)
				EndAction();
		}
	}
}
