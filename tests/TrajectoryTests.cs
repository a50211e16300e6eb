using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Pitch paths: a swing checked against the ball's path over a window around the bat's time.
public class TrajectoryTests : GameTest
{
	[Fact]
	public void ASwingJustAfterTheThrowMeetsTheBall()
	{
		// The ball crosses the bat's plane (z 0) 0.05 s into a 1 s flight; the window is 0.1 s each way.
		var path = new List<Vector3> { new Vector3(1, 0, 0.1f), new Vector3(1, 0, -1.9f) };
		Vector3 point = Vector3.zero;
		float time = 0;
		Assert.True(TrajectoryManager.CalculateCollision(path, 1, Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one), 0.05f, 0.1f, ref point, ref time));
		Assert.Equal(0, point.z, 3);
		Assert.Equal(0.05f, time, 3);
	}
}
