/*
 * Samples nav-mesh points in a circle around the owner, one direction per Update. Each point is
 * written into the blackboard's recon position list, and the ray crosses every area of the mesh.
 */
using UnityEngine;
using Sage;

public class SensorGenPos : SensorBase 
{
    private NavMeshHit  NavMeshHit;
	
	private int PosIndex;
	
	
	public SensorGenPos(AgentHuman owner) : base(owner)
	{
		NavMeshHit = new NavMeshHit();
	}
	
	public override void DebugDraw()
	{
		foreach(AiRecon.NearPositionData data in Owner.BlackBoard.AiRecon.Positions)
		{
			if(data.SeeEnemy)
			   Debug.DrawLine(Owner.Position + Vector3.up,data.Position + Vector3.up,Color.green);
			else
				Debug.DrawLine(Owner.Position + Vector3.up,data.Position + Vector3.up,Color.white);
		}
	}
	public override void Reset ()
	{
		PosIndex = 0;
	}
	public override void Update()
	{
		if(!Owner.BlackBoard.Stop)
		{
			// The angle is the direction index times the step 2π / MaxPosition; with MaxPosition 8
			// and PosIndex 2 the angle is π/2, giving direction (0, 0, 1).
			float angle = (Mathf.PI * 2f) / Owner.BlackBoard.AiRecon.MaxPosition * PosIndex;

	        Vector3 targetDir = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle));
	
	        // An area mask of -1 sets every bit, so the ray counts all nav-mesh areas.
	        NavMesh.Raycast(Owner.Position, Owner.Position + Owner.BlackBoard.AiRecon.Distance * targetDir, out NavMeshHit,-1);     
			// The point is stored only when it lies more than one unit from the old one, so small
			// changes leave the entry alone.
			if((Owner.BlackBoard.AiRecon.Positions[PosIndex].Position - NavMeshHit.position).magnitude > 1.0f)
			{
				Owner.BlackBoard.AiRecon.Positions[PosIndex].Position = NavMeshHit.position;
				Owner.BlackBoard.AiRecon.Positions[PosIndex].Distance = NavMeshHit.distance;
			}
			PosIndex ++;
			if(PosIndex == Owner.BlackBoard.AiRecon.MaxPosition)
			   PosIndex = 0;
		}
		
	}
}
