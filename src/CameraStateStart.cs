/*
 * Starts the camera at a fixed world position facing along world +X. Each frame it eases a hidden
 * offset child of the owner toward the owner's CameraTargetPos child and returns it as the camera
 * target.
 */
using UnityEngine;

public class CameraStateStart : CameraState {
	private GameObject Offset;
	private Transform TargetPosTransform;
	private Transform OffsetTransform;
	private Vector3 defPos = new Vector3(-90.0f,6.56f,15.16f);
	private Vector3 defRot = new Vector3(0.0f,90.0f,0.0f);
	
	public CameraStateStart(AgentHuman owner)
		:base(owner)
	{
		Offset = new GameObject("CameraOffsetStart");
		TargetPosTransform = this.Owner.transform.Find("CameraTargetPos");
		OffsetTransform = Offset.transform;
		OffsetTransform.parent = this.Owner.transform;
		Offset.SetActiveRecursively(false);
	}
	#region implementation of CameraState
	
	public override Transform GetDesiredCameraTransform ()
	{
		// A factor of deltaTime moves it that fraction of the remaining gap each frame (about 1/60
		// at 60 fps), so it slows as it nears the target.
		OffsetTransform.position = Vector3.Lerp(OffsetTransform.position,TargetPosTransform.position,Time.deltaTime);
		return OffsetTransform;
	}
	public override void Activate (Transform t)
	{
		base.Activate(t);
		Offset.SetActiveRecursively( true );
		OffsetTransform.position = defPos;
		OffsetTransform.eulerAngles = defRot;
	}
	
	public override void Deactivate ()
	{
		Offset.SetActiveRecursively( false );
		base.Deactivate();
	}
	
	#endregion
}
