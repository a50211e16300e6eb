using UnityEngine;

/// <summary>
/// The casual game station: while the player stands in it during normal play, the game's best
/// score shows and the check button starts the game.
/// </summary>
public class InteracitonEnterGame : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		if (other == Player.Instance.Owner.CharacterController && AppManager.Instance.ModeManager.ModeType == E_GameMode.Normal)
		{
			MonoInstance<UIPlaying>.Instance.ShowGameInfo();
			MonoInstance<UIPlaying>.Instance.SetCheck(E_CheckType.Game);
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other == Player.Instance.Owner.CharacterController)
		{
			MonoInstance<UIPlaying>.Instance.HideGameInfo();
			MonoInstance<UIPlaying>.Instance.HideCheck(E_CheckType.Game);
		}
	}
}
