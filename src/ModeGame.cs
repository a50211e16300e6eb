/*
 * Generic mode state that calls Release on each frame in which GameIsOver is set. The flag is not
 * cleared here.
 */
using UnityEngine;

public class ModeGame : ModeState {
	public ModeGame(GameManager manager) : base(manager) {
		
	}

	private GameMode Mode;
	private float startTime;
	private bool isStart;
	
	protected override void Initialize(GameMode mode) {		
		base.Initialize(mode);	
	}

	public override void Reset() {		
		base.Reset();
	}
	
	public override void Update() {		
		base.Update();
		if(AppManager.Instance.ModeManager.GameIsOver){
			Release();
		}
	}
}
