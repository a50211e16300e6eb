/*
 * Builds an aiming camera that orbits a look-at point near the owner. Each call resets a hidden
 * offset object to the CameraSlingPos child, aims it at CameraSlingDir, then swings it by the
 * desired yaw and clamped pitch. It also turns the owner toward the desired rotation.
 */
using UnityEngine;

public class CameraStateSling : CameraState {
	private Transform DefaultPos;
	private Transform DefaultLookat;
	private GameObject Offset;
	private Transform OffsetTransform;

	public CameraStateSling(AgentHuman owner)
		:base(owner)
	{
		DefaultPos = this.Owner.transform.Find( "CameraSlingPos" );
		DefaultLookat = this.Owner.transform.Find( "CameraSlingDir" );
		Offset = new GameObject("CameraOffsetSling");
		OffsetTransform = Offset.transform;
		OffsetTransform.parent = this.Owner.transform;
		OffsetTransform.position = DefaultPos.position;
		OffsetTransform.LookAt( DefaultLookat.position );
		Offset.SetActiveRecursively(false);
	}
	#region implementation of CameraState

	public override Transform GetDesiredCameraTransform ()
	{
		OffsetTransform.position = DefaultPos.position;
		OffsetTransform.LookAt( DefaultLookat.position );

		float yaw = Owner.BlackBoard.Desires.Rotation.eulerAngles.y - Owner.Transform.eulerAngles.y;
		float pitch = Owner.BlackBoard.Desires.Rotation.eulerAngles.x;
		// Euler x comes back in 0..360, so 350 becomes -10 here, and the clamp then makes it -8.
		if( pitch > 270.0f ){
			pitch -= 360.0f;
		}
		pitch = Mathf.Clamp( pitch, -8.0f, 8.0f );	// 制限
		// Writes the clamped pitch back so the stored desire cannot drift beyond ±8 degrees.
		Owner.BlackBoard.Desires.Rotation = Quaternion.Euler( pitch, Owner.BlackBoard.Desires.Rotation.eulerAngles.y,  Owner.BlackBoard.Desires.Rotation.eulerAngles.z );	// 制限かけたの入れる

		OffsetTransform.RotateAround( DefaultLookat.position, DefaultLookat.right, pitch );
		// Yaw is taken relative to the owner's facing, so the camera only swings while desire and
		// body differ; the lerp below closes that gap at ten times deltaTime per frame.
		OffsetTransform.RotateAround( DefaultLookat.position, DefaultLookat.up, yaw );

		Owner.transform.rotation = Quaternion.Lerp( Owner.transform.rotation, Owner.BlackBoard.Desires.Rotation, Time.deltaTime * 10.0f );

		return OffsetTransform;
	}
	public override void Activate (Transform t)
	{
		base.Activate(t);
		Offset.SetActiveRecursively( true );
		IsInit = true;
	}
	
	public override void Deactivate ()
	{
		Offset.SetActiveRecursively( false );
		base.Deactivate();
	}

	
	#endregion
}
