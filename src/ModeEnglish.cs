/*
 * English mode state that ends through EndAction when GameIsOver is set, clearing the flag first.
 */
using UnityEngine;

public class ModeEnglish : ModeState {
	public ModeEnglish(GameManager manager) : base(manager) {
		
	}
	
	protected override void Initialize(GameMode mode) {		
		base.Initialize(mode);	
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
