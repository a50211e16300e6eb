using UnityEngine;

/// <summary>
/// A piece of a collectible weapon lying in the scene. The player walking into it collects it:
/// the piece is saved, shown, and taken out of the scene.
/// </summary>
public class InteractionObjectCollectWeapon : MonoBehaviour
{
	private int type;
	private int index;

	public void Set(int type, int index)
	{
		this.type = type;
		this.index = index;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other == Player.Instance.Owner.CharacterController)
		{
			AppManager.Instance.StoreManager.gameData.WeaponCollect[type][index] = true;
			AppManager.Instance.StoreManager.Save();
			ShellManager.Instance.ShowDialogGetPiece(type);
			Destroy(gameObject);
		}
	}
}
