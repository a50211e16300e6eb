using UnityEngine;

public static class CollisionUtils
{
	/// <summary>
	/// The ground point below pos: a ray cast 5 units down from 1 unit above it, against the floor
	/// and default layers so agents standing there are not taken for ground. Where nothing is hit,
	/// pos itself.
	/// </summary>
	public static Vector3 GetGroundedPos(Vector3 pos)
	{
		RaycastHit hit;
		if (Physics.Raycast(pos + Vector3.up, -Vector3.up, out hit, 5, ObjectLayerMask.Floor | ObjectLayerMask.Default))
		{
			return hit.point;
		}
		return pos;
	}
}
