using UnityEngine;

/// <summary>
/// A place an agent is activated at: GameManager sends the point to the agent with its
/// "Activate" message, and the agent takes the point's position and rotation.
/// </summary>
public class SpawnPoint : MonoBehaviour
{
	public Transform Transform
	{
		get { return transform; }
	}
}
