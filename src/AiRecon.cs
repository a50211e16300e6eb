using UnityEngine;

/// <summary>
/// The places around an agent that its sensors sample: MaxPosition directions spread round a
/// circle of radius Distance, each with the navmesh point reached that way, how far it is, whether
/// the danger can be seen from it and how far the nearest enemy is.
/// </summary>
public class AiRecon
{
	public class NearPositionData
	{
		public Vector3 Position;
		public float Distance;
		public bool SeeEnemy;
		public float DistanceToNearestEnemy;
	}

	public int MaxPosition;
	public float Distance;
	public NearPositionData[] Positions;

	public AiRecon(AgentHuman owner, int maxPosition, float distance)
	{
		MaxPosition = maxPosition;
		Distance = distance;
		Positions = new NearPositionData[maxPosition];
		for (int i = 0; i < maxPosition; i++)
			Positions[i] = new NearPositionData();
	}

	public void Reset()
	{
		foreach (NearPositionData data in Positions)
		{
			data.Position = Vector3.zero;
			data.Distance = 0;
			data.SeeEnemy = false;
			data.DistanceToNearestEnemy = 0;
		}
	}
}
