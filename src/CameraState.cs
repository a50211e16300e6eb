/*
 * Base for an agent's camera modes: each returns the transform the camera should match, and may
 * hook activation and deactivation.
 */
using UnityEngine;

public abstract class CameraState 
{
	protected AgentHuman Owner = null;
	public bool IsInit = false;
	public CameraState(AgentHuman owner)
	{
		Owner = owner;
	}
	
	public abstract Transform GetDesiredCameraTransform();

	public virtual void Activate(Transform t)
	{
	}

	public virtual void Deactivate()
	{
	}
}
