/*
 * Builds the scene's mode state machine in Awake, choosing the FSM type by Type, and drives it
 * from Update. In Start it activates the FSM either with the mode that ModeManager selected or
 * with no mode. A restart activates without a mode and enters the mode one frame later. The
 * failure methods combine FSM.MissionFail with the matching fail UI.
 */
using UnityEngine;

using System.Collections;

public class GameComponentMode : MonoBehaviour
{
	private ModeFSM FSM;
	private GameManager Manager;
	
	public E_SceneType Type;
	private E_GameMode m_ModeType;
	private int m_ModeLevel;

	public ModeState CurrentModeState {
		get {
			return (FSM != null) ? FSM.CurrentModeState : null;
		}
	}

	void Awake ()
	{
		this.Manager = GetComponent<GameManager> ();
		// SCHOOL is the only scene type that creates an FSM. Any other type logs an error.
		switch (this.Type) {			
		case E_SceneType.SCHOOL	:
			FSM = new ModeFSMSchool (this.Manager);
		break;
		default					:
			Debug.LogError (name + " unkown type of modeFSM");
		break;
		}

		FSM.Initialize ();
	}

	void Start ()
	{
		if (AppManager.Instance.ModeManager.ModeType != E_GameMode.NONE) {
			if (AppManager.Instance.ModeManager.Restart) {
				//UI recovery
				ShellManager.Instance.RestartMission();
				
				// Captured after the shell restart call. RestartMission writes them back at end of
				// frame, so any change to them in between is undone.
				m_ModeType = AppManager.Instance.ModeManager.ModeType;
				m_ModeLevel = AppManager.Instance.ModeManager.LevelNum;

				GameMode mode = (Manager.GetGameMode (AppManager.Instance.ModeManager.ModeType, AppManager.Instance.ModeManager.LevelNum));
				FSM.Activate ();

				StartCoroutine(RestartMission(mode));

			} else {

				GameMode mode = (Manager.GetGameMode (AppManager.Instance.ModeManager.ModeType, AppManager.Instance.ModeManager.LevelNum));
				this.Manager.BlackBoard.GameModeScene (mode);
				FSM.Activate (mode);	
			}
		} else {
			FSM.Activate ();
		}

		// Subscribed during Start. A restart's coroutine resumes only at end of frame, so the
		// handler is already in place by then.
		this.Manager.BlackBoard.ModeHandlerEnter += HandleModeEnter;
	}

	IEnumerator RestartMission(GameMode mode){
		yield return new WaitForEndOfFrame();

		AppManager.Instance.ModeManager.ModeType = m_ModeType;
		AppManager.Instance.ModeManager.LevelNum = m_ModeLevel;

		Manager.BlackBoard.GameModeEnter (mode);
		// Cleared only after the mode has been entered, so the restart branch runs once.
		AppManager.Instance.ModeManager.Restart = false;
	}

	void HandleModeEnter (GameMode mode)
	{
		FSM.DoAction (mode);
	}
	
	void Update ()
	{
		FSM.UpdateModeStates ();
	}
	
	public void EndMoveMission(){
		FSM.SetMove();
	}

	/// <summary>
	/// The first ShowMissionFail argument is true here and false in MissionFailInUI. The second is
	/// true only for a player death.
	/// </summary>
	public void MissionFail(bool blackOut = false){
		FSM.MissionFail();
		if(blackOut){
			BlackScreen.instance.BlackSc();
		}
		MonoInstance<UIPlaying>.Instance.ShowMissionFail(true, false);
	}

	public void PlayerDeathMissionFail(){
		MonoInstance<UIPlaying>.Instance.ShowMissionFail(true, true);
	}

	public void FailAction(){
		FSM.MissionFail();
	}

	public void MissionFailInUI(){
		FSM.MissionFail();
		MonoInstance<UIPlaying>.Instance.ShowMissionFail(false, false);
	}

	public void BasketballClassFail(){
		FSM.MissionFail();
		MonoInstance<UIPlaying>.Instance.ShowClassFail();		
	}



}
