using UnityEngine;

public class CollisionUtils
{
	/// <summary>
	/// The ground point below pos, found by casting down from 1 unit above it; pos itself when no
	/// ground is within reach.
	/// </summary>
	public static Vector3 GetGroundedPos(Vector3 pos)
	{
		RaycastHit hit;
		if (Physics.Raycast(pos + Vector3.up, -Vector3.up, out hit, 10))
		{
			return hit.point;
		}
		return pos;
	}
}
