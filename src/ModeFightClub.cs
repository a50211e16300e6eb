/*
 * Fight-club mode state. It ends the mode with a dialog and Release when GameComponentFightClub
 * sets GameIsOver.
 */
using UnityEngine;

public class ModeFightClub : ModeState {
	public ModeFightClub(GameManager manager) : base(manager) {
		
	}
	
	public override void OnActivate (GameMode mode)
	{
		base.OnActivate (mode);
		// Clears any leftover GameIsOver flag, so an earlier game cannot end this one immediately.
		AppManager.Instance.ModeManager.GameIsOver = false;
	}
	
	public override void OnDeactivate ()
	{
		base.OnDeactivate ();	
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
			MonoInstance<UIPlaying>.Instance.ShowDialogText("Fight Club End");
			Release();	
		}
	}
}
