/*
 * Builds and queries sampled ball flights. CalculateTrajectory samples a gravity arc from start to
 * end at a fixed horizontal speed, bends it with the pitch's offset table from pitchData, then
 * appends a short gravity tail and lengthens the flight time to match. CalculateTrajectoryPosition
 * turns a time back into a position, assuming evenly timed samples, and CalculateCollision uses it
 * to test a bat in the bat's own local space. The other static helpers give flight time, launch
 * velocity, landing and intersection points, target positions and per-pitch spin; pitchData and
 * the spin multiplier are the shared static state.
 */
using System.Collections.Generic;
using UnityEngine;
using GameDefine;

public class TrajectoryManager 
{
	/// <summary>
	/// Sample count of the main arc; CalculateTrajectory then appends 4 tail points, so its list
	/// ends with 34.
	/// </summary>
	public const int TrajectoryPointsCount = 30;
	/// <summary>
	/// Indexed by (int)EPitchType in CalculateTrajectory, so entry order must match the enum;
	/// CalculateTrajectory also reads or writes eight entries by their pitch type. Each points array
	/// holds break offsets (x sideways, y vertical), spread evenly over the flight, with the first
	/// and last at zero so the path still starts and ends on its targets. The Knuckleball and
	/// Spitball entries are overwritten on every throw of that pitch.
	/// </summary>
	public static TrajectoryManager.PitchData[] pitchData = new TrajectoryManager.PitchData[]
	{
		new TrajectoryManager.PitchData(EPitchType.Fastball, EPitchStyle.Fastball, "Fastball", 95f, new Vector2[]
		{
			new Vector2(0f, 0f),
			new Vector2(0f, 0f),
			new Vector2(0f, 0f)
		}),
		new TrajectoryManager.PitchData(EPitchType.Curve, EPitchStyle.SlowMovement, "Curve", 75f, new Vector2[]
		{
			new Vector2(0f, 0f),
			new Vector2(-1f, 3.25f),
			new Vector2(-2f, 4.5f),
			new Vector2(-1.5f, 4.5f),
			new Vector2(0f, 0f)
		}),
		new TrajectoryManager.PitchData(EPitchType.Changeup, EPitchStyle.Change, "Changeup", 70f, new Vector2[]
		{
			new Vector2(0f, 0f),
			new Vector2(0f, 0f),
			new Vector2(0f, 0f)
		}),
		new TrajectoryManager.PitchData(EPitchType.Knuckleball, EPitchStyle.Special, "Knuckleball", 70f, new Vector2[]
		{
			new Vector2(0f, 0f),
			new Vector2(0f, 0f),
			new Vector2(0f, 0f),
			new Vector2(0f, 0f),
			new Vector2(0f, 0f)
		}),
		new TrajectoryManager.PitchData(EPitchType.Slider, EPitchStyle.SlowMovement, "Slider", 85f, new Vector2[]
		{
			new Vector2(0f, 0f),
			new Vector2(-1.75f, 1.75f),
			new Vector2(-2.75f, 2.5f),
			new Vector2(-2.25f, 1.5f),
			new Vector2(0f, 0f)
		}),
		new TrajectoryManager.PitchData(EPitchType.Sinker, EPitchStyle.FastMovement, "Sinker", 88f, new Vector2[]
		{
			new Vector2(0f, 0f),
			new Vector2(0.5f, 2.25f),
			new Vector2(1f, 3f),
			new Vector2(0.75f, 2.25f),
			new Vector2(0f, 0f)
		}),
		new TrajectoryManager.PitchData(EPitchType.Cutter, EPitchStyle.Fastball, "Cutter", 93f, new Vector2[]
		{
			new Vector2(0f, 0f),
			new Vector2(-0.4f, 0f),
			new Vector2(-0.8f, 0f),
			new Vector2(-1.2f, 0f),
			new Vector2(0f, 0f)
		}),
		new TrajectoryManager.PitchData(EPitchType.Splitter, EPitchStyle.FastMovement, "Splitter", 93f, new Vector2[]
		{
			new Vector2(0f, 0f),
			new Vector2(-0.2f, 1f),
			new Vector2(-0.4f, 2f),
			new Vector2(-0.6f, 3f),
			new Vector2(0f, 0f)
		}),
		new TrajectoryManager.PitchData(EPitchType.Screwball, EPitchStyle.SlowMovement, "Screwball", 80f, new Vector2[]
		{
			new Vector2(0f, 0f),
			new Vector2(1.75f, 1f),
			new Vector2(2.75f, 2f),
			new Vector2(2.75f, 1.5f),
			new Vector2(0f, 0f)
		}),
		new TrajectoryManager.PitchData(EPitchType.TwoSeamFastball, EPitchStyle.Fastball, "2 Seam Fastball", 93f, new Vector2[]
		{
			new Vector2(0f, 0f),
			new Vector2(0.4f, 1.75f),
			new Vector2(0.8f, 2.5f),
			new Vector2(1.2f, 1.75f),
			new Vector2(0f, 0f)
		}),
		new TrajectoryManager.PitchData(EPitchType.TailingFastball, EPitchStyle.Fastball, "Tailing Fastball", 93f, new Vector2[]
		{
			new Vector2(0f, 0f),
			new Vector2(0.4f, 0f),
			new Vector2(0.8f, 0f),
			new Vector2(1.2f, 0f),
			new Vector2(0f, 0f)
		}),
		new TrajectoryManager.PitchData(EPitchType.MovingFastball, EPitchStyle.Fastball, "Moving Fastball", 93f, new Vector2[]
		{
			new Vector2(0f, 0f),
			new Vector2(0f, 0f),
			new Vector2(0f, 0f),
			new Vector2(0f, 0f),
			new Vector2(0f, 0f)
		}),
		new TrajectoryManager.PitchData(EPitchType.Forkball, EPitchStyle.SlowMovement, "Forkball", 85f, new Vector2[]
		{
			new Vector2(0f, 0f),
			new Vector2(-0.125f, 1.5f),
			new Vector2(-0.25f, 3f),
			new Vector2(-0.125f, 2.25f),
			new Vector2(0f, 0f)
		}),
		new TrajectoryManager.PitchData(EPitchType.Slurve, EPitchStyle.SlowMovement, "Slurve", 80f, new Vector2[]
		{
			new Vector2(0f, 0f),
			new Vector2(-1.375f, 2.5f),
			new Vector2(-2.375f, 3.5f),
			new Vector2(-1.875f, 3f),
			new Vector2(0f, 0f)
		}),
		new TrajectoryManager.PitchData(EPitchType.CircleChange, EPitchStyle.Change, "Circle Change", 70f, new Vector2[]
		{
			new Vector2(0f, 0f),
			new Vector2(0.35f, 0f),
			new Vector2(0.65f, 0f),
			new Vector2(0.85f, 0f),
			new Vector2(0f, 0f)
		}),
		new TrajectoryManager.PitchData(EPitchType.TwelveToSixCurve, EPitchStyle.SlowMovement, "12-to-6 Curve", 75f, new Vector2[]
		{
			new Vector2(0f, 0f),
			new Vector2(-0.25f, 3.33f),
			new Vector2(-0.5f, 5f),
			new Vector2(-0.25f, 4.167f),
			new Vector2(0f, 0f)
		}),
		new TrajectoryManager.PitchData(EPitchType.SidearmCurve, EPitchStyle.SlowMovement, "Sidearm Curve", 75f, new Vector2[]
		{
			new Vector2(0f, 0f),
			new Vector2(-2.5f, 3f),
			new Vector2(-4f, 4f),
			new Vector2(-3.25f, 3f),
			new Vector2(0f, 0f)
		}),
		new TrajectoryManager.PitchData(EPitchType.Palmball, EPitchStyle.Change, "Palmball", 70f, new Vector2[]
		{
			new Vector2(0f, 0f),
			new Vector2(-0.125f, 2.5f),
			new Vector2(-0.25f, 5f),
			new Vector2(-0.125f, 4f),
			new Vector2(0f, 0f)
		}),
		new TrajectoryManager.PitchData(EPitchType.Spitball, EPitchStyle.Special, "Spitball", 80f, new Vector2[]
		{
			new Vector2(0f, 0f),
			new Vector2(0f, 0f),
			new Vector2(0f, 0f),
			new Vector2(0f, 0f),
			new Vector2(0f, 0f)
		})
	};
	/// <summary>
	/// Scales every spin rate from GetSpinAngularVelocityForPitch; it is static and writable, so a
	/// change affects all later calls.
	/// </summary>
	public static float SPIN_RATE_SLOW_DOWN_VISUALS_MULTIPLIER = 0.6f;
	/// <summary>
	/// Holds one pitch's settings. The points array is kept by reference, so writes through any
	/// PitchData change the shared table.
	/// </summary>
	public class PitchData
	{
		public PitchData(EPitchType pitchType, EPitchStyle pitchStyle, string name, float speed, Vector2[] points)
		{
			this.pitchType = pitchType;
			this.pitchStyle = pitchStyle;
			this.name = name;
			this.speed = speed;
			this.points = points;
		}
		public EPitchType pitchType;
		public EPitchStyle pitchStyle;
		public string name;
		public float speed;
		public Vector2[] points;
		public Vector3[] v3Points;
	}
	/// <summary>
	/// The side axis is the horizontal start-to-end direction crossed with up; for a throw along +z
	/// it is -x, so positive offset x moves the path toward -x. Offsets become keys at even times
	/// from 0 to 1, with x scaled by xMultiplier times 0.35 and y by 0.05, and each point j samples
	/// the curves at j/(Count-1). Example: the Curve middle key (-2, 4.5) with multiplier 1 shifts
	/// the midpoint by -0.7 sideways and 0.225 up. Needs at least two points and two offsets; if
	/// start and end share x and z, the side axis is zero and only the vertical shift remains.
	/// </summary>
	public static void ApplyTrajectoryOffsetCurved(List<Vector3> points, Vector2[] offsets, float xMultiplier)
	{
		Vector3 direction = points[points.Count - 1] - points[0];
		direction.y = 0f;
		direction.Normalize();
		Vector3 side = Vector3.Cross(direction, Vector3.up);
		side.Normalize();
		AnimationCurve sideCurve = new AnimationCurve();
		AnimationCurve riseCurve = new AnimationCurve();
		for (int i = 0; i < offsets.Length; i++)
		{
			sideCurve.AddKey((float)i / (float)(offsets.Length - 1), offsets[i].x * xMultiplier * 0.35f);
			riseCurve.AddKey((float)i / (float)(offsets.Length - 1), offsets[i].y * 0.05f);
		}
		for (int j = 0; j < points.Count; j++)
		{
			float time = (float)j / (float)(points.Count - 1);
			points[j] += side * sideCurve.Evaluate(time);
			points[j] += Vector3.up * riseCurve.Evaluate(time);
		}
	}
	/// <summary>
	/// Unlike the curved version, offsets are used unscaled apart from xMultiplier and are joined
	/// by straight lines. Example: 30 points and 5 offsets put point 7 at offset position 7/29*4 ≈
	/// 0.97, so it is 97% of the way from offsets[0] to offsets[1]; the last point lands exactly on
	/// the last offset, with no blend.
	/// </summary>
	public static void ApplyTrajectoryOffsetLinear(ref Vector3[] points, Vector2[] offsets, float xMultiplier)
	{
		Vector3 direction = points[points.Length - 1] - points[0];
		direction.y = 0f;
		direction.Normalize();
		Vector3 side = Vector3.Cross(direction, Vector3.up);
		side.Normalize();
		for (int i = 0; i < points.Length; i++)
		{
			float progress = (float)i / (float)(points.Length - 1);
			float offsetPosition = progress * (float)(offsets.Length - 1);
			int offsetIndex = Mathf.FloorToInt(offsetPosition);
			float t = offsetPosition - (float)offsetIndex;
			Vector2 offset = offsets[offsetIndex];
			if (offsetIndex < offsets.Length - 1)
			{
				offset = Vector2.Lerp(offsets[offsetIndex], offsets[offsetIndex + 1], t);
			}
			points[i] += side * offset.x * xMultiplier;
			points[i] += Vector3.up * offset.y;
		}
	}
	/// <summary>
	/// Works only in the xz plane: it finds the player time t at which player position plus t times
	/// player velocity lies on the ball's line, using a 2D cross product of the ball velocity with
	/// that offset. If the lines are parallel, t is 0 and the player's own x and z come back. t may
	/// be negative, and the result's y is always 0.
	/// </summary>
	public static Vector3 Calculate2DIntersectionPoint(Vector3 v3BallPosition, Vector3 v3BallVelocity, Vector3 v3PlayerPosition, Vector3 v3PlayerVelocity)
	{
		float time;
		Vector3 point = Vector3.zero;
		float numerator = v3BallVelocity.x * v3PlayerPosition.z - v3BallVelocity.x * v3BallPosition.z - v3BallVelocity.z * v3PlayerPosition.x + v3BallVelocity.z * v3BallPosition.x;
		float denominator = v3BallVelocity.z * v3PlayerVelocity.x - v3BallVelocity.x * v3PlayerVelocity.z;
		if (denominator == 0f)
		{
			time = 0f;
		}
		else
		{
			time = numerator / denominator;
		}
		point.x = v3PlayerPosition.x + time * v3PlayerVelocity.x;
		point.z = v3PlayerPosition.z + time * v3PlayerVelocity.z;
		return point;
	}
	public static bool CalculateCollision(List<Vector3> trajectory, float duration, Matrix4x4 bat, float batTime, float deltaTime, ref Vector3 worldCollisionPoint, ref float collisionTime)
	{
		// Bat times outside the open flight interval never hit, and the window starts no earlier
		// than the throw, which keeps the samples around it inside the trajectory.
		if (batTime > 0f && batTime < duration)
		{
			// The end sample may pass duration; CalculateTrajectoryPosition then returns the last
			// point.
			float startTime = Mathf.Max(batTime - deltaTime, 0f);
			Vector3 startPos = TrajectoryManager.CalculateTrajectoryPosition(trajectory, duration, startTime);
			Vector3 endPos = TrajectoryManager.CalculateTrajectoryPosition(trajectory, duration, batTime + deltaTime);
			Vector3 batStart = bat.MultiplyPoint(startPos);
			Vector3 batEnd = bat.MultiplyPoint(endPos);
			// In bat space both samples with x below 0 count as a miss.
			if (batStart.x < 0f && batEnd.x < 0f)
			{
				return false;
			}
			// A miss also when the later sample still has bat-space z above 0.
			if (batEnd.z > 0f)
			{
				return false;
			}
			// Fraction along the segment where bat-space z reaches 0; InverseLerp clamps it to
			// 0..1.
			float t = Mathf.InverseLerp(batStart.z, batEnd.z, 0f);
			Vector2 batPoint = Vector2.zero;
			batPoint.x = Mathf.Lerp(batStart.x, batEnd.x, t);
			batPoint.y = Mathf.Lerp(batStart.y, batEnd.y, t);
			// At that crossing the bat-space x must lie strictly between 0 and 2.
			if (batPoint.x <= 0f || batPoint.x >= 2f)
			{
				return false;
			}
			// The world point and time are blended linearly between the two samples with the same
			// fraction.
			worldCollisionPoint = Vector3.Lerp(startPos, endPos, t);
			collisionTime = Mathf.Lerp(startTime, batTime + deltaTime, t);
			return true;
		}
		return false;
	}
	/// <summary>
	/// pointNum defaults to 30, the same as TrajectoryPointsCount.
	/// </summary>
	public static void CalculateGravityTrajectory(List<Vector3> points, Vector3 startPoint, Vector3 endPoint, float speed, int pointNum = 30)
	{
		float totalTime = TrajectoryManager.CalculateTotalTime(startPoint, endPoint, speed);
		Vector3 velocity = TrajectoryManager.CalculateVelocity(startPoint, endPoint, speed);
		TrajectoryManager.CalculateGravityTrajectoryVelocity(points, startPoint, velocity, totalTime, pointNum);
	}
	/// <summary>
	/// Clears the list, then samples pointsCount times evenly from 0 to totalTime inclusive, using
	/// only the y part of Physics.gravity. Example: 5 points over 0.5 give times 0, 0.125, 0.25,
	/// 0.375 and 0.5. pointsCount must be at least 2, since the step divides by pointsCount minus
	/// 1.
	/// </summary>
	public static void CalculateGravityTrajectoryVelocity(List<Vector3> points, Vector3 startPoint, Vector3 velocity, float totalTime, int pointsCount)
	{
		points.Clear();
		float step = 1f / (float)(pointsCount - 1);
		for (int i = 0; i < pointsCount; i++)
		{
			float d = totalTime * (float)i * step;
			float x = startPoint.x + velocity.x * d;
			float z = startPoint.z + velocity.z * d;
			float y = startPoint.y + velocity.y * d + 0.5f * Physics.gravity.y * d * d;
			points.Add(new Vector3(x, y, z));
		}
	}
	public static Vector3 CalculateLandingPoint(Vector3 pos, Vector3 vel)
	{
		Vector3 landing = Vector3.zero;
		// Sign and Abs keep the square root real when the discriminant is negative. The returned x
		// and z are pos plus vel times that time, and y is left at 0.
		float discriminant = vel.y * vel.y + 2f * Physics.gravity.y * pos.y;
		float time = (vel.y + Mathf.Sign(discriminant) * Mathf.Sqrt(Mathf.Abs(discriminant))) / Physics.gravity.y;
		landing.x = pos.x + vel.x * time;
		landing.z = pos.z + vel.z * time;
		return landing;
	}
	public static Vector3 CalculateLandingPoint(Vector3 pos, Vector3 vel, float groundLevel)
	{
		Vector3 landing = Vector3.zero;
		// Same as the overload above, with height taken relative to groundLevel; the returned y is
		// still 0, not groundLevel.
		float discriminant = vel.y * vel.y + 2f * Physics.gravity.y * (pos.y - groundLevel);
		float time = (vel.y + Mathf.Sign(discriminant) * Mathf.Sqrt(Mathf.Abs(discriminant))) / Physics.gravity.y;
		landing.x = pos.x + vel.x * time;
		landing.z = pos.z + vel.z * time;
		return landing;
	}
	public static Vector3 CalculateTargetWorldPoint(int targetIndexX, int targetIndexY, Transform targetBoxTransform, float targetBoxW, float targetBoxH)
	{
		// Indices 0 to 4 map to -size/2, -size/4, 0, +size/4 and +size/2 in the box's local x and
		// y, so (2, 2) is the box position. MultiplyVector applies rotation and scale only, and
		// the box's world position is added afterwards.
		return targetBoxTransform.localToWorldMatrix.MultiplyVector(new Vector3(-targetBoxW / 2f + targetBoxW * (float)targetIndexX / 4f, -targetBoxH / 2f + targetBoxH * (float)targetIndexY / 4f, 0f)) + targetBoxTransform.position;
	}
	/// <summary>
	/// Only horizontal distance counts; height is ignored. Example: dx 3, dz 4 and speed 10 give
	/// 0.5.
	/// </summary>
	public static float CalculateTotalTime(Vector3 startPoint, Vector3 endPoint, float speed)
	{
		float dx = endPoint.x - startPoint.x;
		float dz = endPoint.z - startPoint.z;
		return Mathf.Sqrt(dx * dx + dz * dz) / speed;
	}
	public static void CalculateTrajectory(List<Vector3> points, ref float totalTime, Vector3 startPoint, Vector3 endPoint, EPitchType pitchType, float curveMultiplier, float speed)
	{
		// The cast relies on the table order matching EPitchType.
		TrajectoryManager.PitchData pitchData = TrajectoryManager.pitchData[(int)pitchType];
		TrajectoryManager.CalculateGravityTrajectory(points, startPoint, endPoint, speed, TrajectoryManager.TrajectoryPointsCount);
		totalTime = TrajectoryManager.CalculateTotalTime(startPoint, endPoint, speed);
		Vector2[] offsets = pitchData.points;
		// A moving fastball borrows one of five shapes, each with a 20% chance, and leaves the
		// table unchanged.
		if (pitchData.pitchType == EPitchType.MovingFastball)
		{
			float roll = UnityEngine.Random.Range(0f, 1f);
			if (roll < 0.2f)
			{
				offsets = TrajectoryManager.pitchData[(int)EPitchType.Cutter].points;
			}
			else if (roll < 0.4f)
			{
				offsets = TrajectoryManager.pitchData[(int)EPitchType.TailingFastball].points;
			}
			else if (roll < 0.6f)
			{
				offsets = TrajectoryManager.pitchData[(int)EPitchType.TwoSeamFastball].points;
			}
			else if (roll < 0.8f)
			{
				offsets = TrajectoryManager.pitchData[(int)EPitchType.Splitter].points;
			}
			else
			{
				offsets = TrajectoryManager.pitchData[(int)EPitchType.Fastball].points;
			}
		}
		else if (pitchData.pitchType == EPitchType.Knuckleball)
		{
			// Rerolls only the inner points, so the ends stay zero. Sideways: within ±0.5, or ±0.9
			// with a 25% chance. Vertical: -0.25 to 1, or -0.5 to 2.5 with a 25% chance. offsets
			// refers to this same array, so the new values apply to this throw.
			for (int i = 1; i < pitchData.points.Length - 1; i++)
			{
				float x;
				if (UnityEngine.Random.Range(0f, 1f) < 0.25f)
				{
					x = UnityEngine.Random.Range(-0.9f, 0.9f);
				}
				else
				{
					x = UnityEngine.Random.Range(-0.5f, 0.5f);
				}
				float y;
				if (UnityEngine.Random.Range(0f, 1f) < 0.25f)
				{
					y = UnityEngine.Random.Range(-0.5f, 2.5f);
				}
				else
				{
					y = UnityEngine.Random.Range(-0.25f, 1f);
				}
				TrajectoryManager.pitchData[(int)EPitchType.Knuckleball].points[i].x = x;
				TrajectoryManager.pitchData[(int)EPitchType.Knuckleball].points[i].y = y;
			}
		}
		else if (pitchData.pitchType == EPitchType.Spitball)
		{
			// A spitball takes one random side scale and one random drop scale, multiplies them
			// into the Forkball shape, and stores the result in its own entry.
			float sideScale = UnityEngine.Random.Range(-16f, 16f);
			float dropScale = UnityEngine.Random.Range(0.5f, 4f);
			for (int j = 1; j < pitchData.points.Length - 1; j++)
			{
				// Example: with 5 points the divisor is 4; sideScale 8 turns Forkball's middle x
				// of -0.25 into -0.5, and dropScale 2 turns its y of 3 into 1.5.
				TrajectoryManager.pitchData[(int)EPitchType.Spitball].points[j].x = sideScale / (float)(pitchData.points.Length - 1) * TrajectoryManager.pitchData[(int)EPitchType.Forkball].points[j].x;
				TrajectoryManager.pitchData[(int)EPitchType.Spitball].points[j].y = dropScale / (float)(pitchData.points.Length - 1) * TrajectoryManager.pitchData[(int)EPitchType.Forkball].points[j].y;
			}
		}
		// curveMultiplier scales only the sideways bend, not the vertical one.
		TrajectoryManager.ApplyTrajectoryOffsetCurved(points, offsets, curveMultiplier);
		// Step is totalTime divided by the point count (30), so the tail's start velocity is the
		// last segment's displacement over that step. Example: totalTime 0.6 gives step 0.02.
		float step = totalTime / (float)points.Count;
		Vector3 vel = (points[points.Count - 1] - points[points.Count - 2]) / step;
		List<Vector3> tail = new List<Vector3>();
		// Five samples over five steps continue from the last point; the first one duplicates that
		// point and is dropped, so 4 points are appended. Raising totalTime by five steps keeps
		// the time-to-index mapping over the longer list, e.g. 0.6 becomes 0.7.
		TrajectoryManager.CalculateGravityTrajectoryVelocity(tail, points[points.Count - 1], vel, step * 5f, 5);
		tail.RemoveAt(0);
		points.AddRange(tail);
		totalTime += step * 5f;
	}
	/// <summary>
	/// Plain arc with 10 points and no pitch shape, tail or time extension; the zero offsets with
	/// multiplier 0 leave the points unchanged.
	/// </summary>
	public static void CalculateTrajectory(List<Vector3> points, Vector3 startPoint, Vector3 endPoint, float speed, out float fTime)
	{
		fTime = TrajectoryManager.CalculateTotalTime(startPoint, endPoint, speed);
		Vector2[] offsets = new Vector2[]
		{
			new Vector2(0f, 0f),
			new Vector2(0f, 0f),
			new Vector2(0f, 0f)
		};
		TrajectoryManager.CalculateGravityTrajectory(points, startPoint, endPoint, speed, 10);
		TrajectoryManager.ApplyTrajectoryOffsetCurved(points, offsets, 0f);
	}
	/// <summary>
	/// Maps time linearly onto sample indices, assuming evenly timed samples. Example: 34 points,
	/// duration 0.7 and time 0.35 give position 16.5, halfway between samples 16 and 17. Times at
	/// or past duration return the last point; time must not be negative, or the index falls below
	/// 0.
	/// </summary>
	public static Vector3 CalculateTrajectoryPosition(List<Vector3> trajectory, float duration, float time)
	{
		if (time >= duration)
		{
			time = duration;
			return trajectory[trajectory.Count - 1];
		}
		float position = time / duration * (float)(trajectory.Count - 1);
		int index = Mathf.FloorToInt(position);
		float t = position - (float)index;
		return Vector3.Lerp(trajectory[index], trajectory[index + 1], t);
	}
	/// <summary>
	/// Horizontal velocity covers the distance in CalculateTotalTime's time; the vertical part
	/// solves dy = vy*t + g*t²/2 so the arc ends at the end height. Example: dy 0 and t 0.5 with g
	/// -9.81 give vy ≈ 2.45.
	/// </summary>
	public static Vector3 CalculateVelocity(Vector3 startPoint, Vector3 endPoint, float speed)
	{
		float dx = endPoint.x - startPoint.x;
		float dz = endPoint.z - startPoint.z;
		float dy = endPoint.y - startPoint.y;
		float time = TrajectoryManager.CalculateTotalTime(startPoint, endPoint, speed);
		float y = (dy - 0.5f * Physics.gravity.y * time * time) / time;
		float x = dx / time;
		return new Vector3(x, y, dz / time);
	}
	public static void GetSpinAngularVelocityForPitch(EPitchType pitchType, float fSpeedCurrentPitchInFeetPerSec, out Vector3 v3RotationAxis, out float fRotationSpeed)
	{
		v3RotationAxis = Vector3.up;
		fRotationSpeed = 0f;
		// Linear in speed: 17 at 102, plus 0.295 per unit, then scaled by the multiplier. Example:
		// 132 gives 25.85, then 15.51 after the 0.6 multiplier, so fRotationSpeed is about 5584.
		float spinRate = 17f + 0.295f * (fSpeedCurrentPitchInFeetPerSec - 102f);
		spinRate *= TrajectoryManager.SPIN_RATE_SLOW_DOWN_VISUALS_MULTIPLIER;
		// The axes are not normalized. Any type without a case keeps Vector3.up, and the
		// knuckleball alone gets zero spin.
		switch (pitchType)
		{
		case EPitchType.Fastball:
		case EPitchType.Changeup:
			v3RotationAxis.Set(1f, 0.514f, -1f);
			break;
		case EPitchType.Curve:
			v3RotationAxis.Set(-1f, -1.414f, 1f);
			break;
		case EPitchType.Knuckleball:
			v3RotationAxis.Set(1f, 0f, -1f);
			spinRate = 0f;
			break;
		case EPitchType.Slider:
			v3RotationAxis.Set(0f, -1f, 0f);
			break;
		case EPitchType.Sinker:
		case EPitchType.CircleChange:
			v3RotationAxis.Set(1f, -0.816f, -1f);
			break;
		case EPitchType.Cutter:
			v3RotationAxis.Set(1f, 0.816f, -1f);
			break;
		case EPitchType.Splitter:
		case EPitchType.Forkball:
		case EPitchType.Palmball:
			v3RotationAxis.Set(-1f, -0.514f, 1f);
			break;
		case EPitchType.Screwball:
			v3RotationAxis.Set(1f, -0.707f, -1f);
			break;
		case EPitchType.TwoSeamFastball:
		case EPitchType.MovingFastball:
			v3RotationAxis.Set(1f, -0.514f, -1f);
			break;
		case EPitchType.TailingFastball:
			v3RotationAxis.Set(1f, 0.816f, -1f);
			break;
		case EPitchType.Slurve:
			v3RotationAxis.Set(-1f, -3.413f, 1f);
			break;
		case EPitchType.TwelveToSixCurve:
		case EPitchType.Spitball:
			v3RotationAxis.Set(-1f, -0.816f, 1f);
			break;
		case EPitchType.SidearmCurve:
			v3RotationAxis.Set(-1f, -2.44f, 1f);
			break;
		}
		fRotationSpeed = 360f * spinRate;
	}
	
}
