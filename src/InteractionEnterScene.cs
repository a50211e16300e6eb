using UnityEngine;

/// <summary>
/// A door to another scene: entering it sets where the portal button leads (scene Type, arriving
/// at that scene's portal Id) and shows the button; leaving hides it.
/// </summary>
public class InteractionEnterScene : MonoBehaviour
{
	public E_SceneType Type;
	public int Id;

	void OnTriggerEnter(Collider other)
	{
		if (other == Player.Instance.Owner.CharacterController)
		{
			AppManager.Instance.PortalData = new PortalData();
			AppManager.Instance.PortalData.type = Type;
			AppManager.Instance.PortalData.id = Id;
			MonoInstance<UIPlaying>.Instance.ShowPortal();
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other == Player.Instance.Owner.CharacterController)
		{
			MonoInstance<UIPlaying>.Instance.HidePortal();
		}
	}
}
