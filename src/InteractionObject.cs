using UnityEngine;

/// <summary>
/// An object in the scene that the player can pick up and carry; Mission finds the nearest one.
/// CatchObj puts it in the carrier's right hand with its physics held still; FreeObj lets physics
/// take it again.
/// </summary>
public class InteractionObject : MonoBehaviour
{
	protected void Awake()
	{
		Mission.InteractionObjects.Add(this);
	}

	protected void OnDestroy()
	{
		Mission.InteractionObjects.Remove(this);
	}

	public void CatchObj(AgentHuman owner)
	{
		Rigidbody body = GetComponent<Rigidbody>();
		if (body != null)
		{
			body.isKinematic = true;
		}
		transform.parent = owner.TransformRightHand;
		transform.localPosition = Vector3.zero;
	}

	public void FreeObj()
	{
		Rigidbody body = GetComponent<Rigidbody>();
		if (body != null)
		{
			body.isKinematic = false;
		}
	}
}
