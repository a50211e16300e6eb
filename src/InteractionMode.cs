using UnityEngine;

/// <summary>
/// A main, side or class task marker that starts a mode (Mode at levelNum). While the player
/// stands in it during normal play, its briefing shows and the check button starts the task; the
/// task number comes from the marker's place in GameManager's lists.
/// </summary>
public class InteractionMode : MonoBehaviour
{
	public E_GameMode Mode;
	public int levelNum;

	void OnTriggerEnter(Collider other)
	{
		if (other != Player.Instance.Owner.CharacterController || AppManager.Instance.ModeManager.ModeType != E_GameMode.Normal)
		{
			return;
		}
		ModeManager modeManager = AppManager.Instance.ModeManager;
		// Main task i and side task i are numbered i + 1; classes keep their index.
		modeManager.MainNum = System.Array.IndexOf(GameManager.Instance.MainTask, this);
		modeManager.SideNum = System.Array.IndexOf(GameManager.Instance.SideTask, this);
		modeManager.ClassNum = System.Array.IndexOf(GameManager.Instance.ClassTask, this);
		if (modeManager.MainNum != -1)
		{
			modeManager.MainNum++;
			MonoInstance<UIPlaying>.Instance.ShowMissionInfo(modeManager.MainNum, E_TaskType.Main);
		}
		else if (modeManager.SideNum != -1)
		{
			modeManager.SideNum++;
			MonoInstance<UIPlaying>.Instance.ShowMissionInfo(modeManager.SideNum, E_TaskType.Side);
		}
		else
		{
			MonoInstance<UIPlaying>.Instance.ShowClassInfo(modeManager.ClassNum);
		}
		GameManager.Instance.GameMode = Mode;
		GameManager.Instance.LevelNum = levelNum;
		MonoInstance<UIPlaying>.Instance.SetCheck(E_CheckType.Start);
	}

	void OnTriggerExit(Collider other)
	{
		if (other != Player.Instance.Owner.CharacterController)
		{
			return;
		}
		MonoInstance<UIPlaying>.Instance.HideMissionInfo();
		MonoInstance<UIPlaying>.Instance.HideClassInfo();
		MonoInstance<UIPlaying>.Instance.HideCheck(E_CheckType.Start);
	}
}
