/*
 * Gives the kiss view a fixed camera pose: on each activation a hidden child of the owner is reset
 * to one unit up, three units behind and tilted ten degrees down, and its transform is returned as
 * the camera target.
 */
using UnityEngine;

public class CameraStateKiss : CameraState {
	private GameObject Offset;
	private Transform OffsetTransform;
	private Vector3 defPos = new Vector3(0.0f,1.0f,-3.0f);
	private Vector3 defRot = new Vector3(10.0f,0.0f,0.0f);

	public CameraStateKiss(AgentHuman owner)
		:base(owner)
	{
		Offset = new GameObject("CameraOffsetKiss");
		OffsetTransform = Offset.transform;
		OffsetTransform.parent = this.Owner.transform;
		Offset.SetActiveRecursively(false);
	}
	#region implementation of CameraState
	
	public override Transform GetDesiredCameraTransform ()
	{
		return OffsetTransform;
	}
	public override void Activate (Transform t)
	{
		base.Activate(t);
		Offset.SetActiveRecursively( true );
		// Local values, so the pose moves and turns with the owner.
		OffsetTransform.localPosition = defPos;
		OffsetTransform.localEulerAngles = defRot;
	}
	
	public override void Deactivate ()
	{
		Offset.SetActiveRecursively( false );
		base.Deactivate();
	}
	
	#endregion
}
