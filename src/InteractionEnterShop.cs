using UnityEngine;

/// <summary>
/// A vending machine: while the player stands at it during normal play, the shop panel and the
/// shop button show.
/// </summary>
public class InteractionEnterShop : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		if (other == Player.Instance.Owner.CharacterController && AppManager.Instance.ModeManager.ModeType == E_GameMode.Normal)
		{
			MonoInstance<UIPlaying>.Instance.ShowShopInfo();
			MonoInstance<UIPlaying>.Instance.ShowShop();
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other == Player.Instance.Owner.CharacterController)
		{
			MonoInstance<UIPlaying>.Instance.HideShopInfo();
			MonoInstance<UIPlaying>.Instance.HideShop();
		}
	}
}
