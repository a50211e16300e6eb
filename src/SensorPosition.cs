/*
 * Each Update, while the blackboard is not stopped and a dangerous enemy is set, casts one
 * nav-mesh ray around the owner and refreshes that slot of the recon position list. A slot holds
 * its point, its distance, whether the enemy is visible from it, and its distance to the nearest
 * enemy. Slots are visited in turn, so a full sweep takes MaxPosition updates, and Reset restarts
 * the sweep at slot zero.
 */
using UnityEngine;
using Sage;
/// <summary>
/// Sensor to calculate data in nearby positions.
/// </summary>
public class SensorPosition : SensorBase 
{
    private NavMeshHit  NavMeshHit;
	
	private int PosIndex;
	
	
	public SensorPosition(AgentHuman owner) : base(owner)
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
		if(!Owner.BlackBoard.Stop && Owner.BlackBoard.DangerousEnemy != null)
		{
			float angle = (Mathf.PI * 2f) / Owner.BlackBoard.AiRecon.MaxPosition * PosIndex;

	        Vector3 targetDir = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle));
	
	        // Only areas in the owner's nav agent walkable mask are crossed, unlike the all-area
	        // sampling in SensorGenPos.
	        NavMesh.Raycast(Owner.Position, Owner.Position + Owner.BlackBoard.AiRecon.Distance * targetDir, out NavMeshHit,Owner.NavMeshAgent.walkableMask);     
			if((Owner.BlackBoard.AiRecon.Positions[PosIndex].Position - NavMeshHit.position).magnitude > 1.0f)
			{
				Owner.BlackBoard.AiRecon.Positions[PosIndex].Position = NavMeshHit.position;
				Owner.BlackBoard.AiRecon.Positions[PosIndex].Distance = NavMeshHit.distance;
				// A zero distance means the ray ended where it started, so visibility is not
				// tested and the slot is marked as not seeing the enemy.
				if(Owner.BlackBoard.AiRecon.Positions[PosIndex].Distance >0 && Owner.BlackBoard.DangerousEnemy != null)
				{
					bool canSee = true;
					Vector3 dir = Owner.BlackBoard.DangerousEnemy.TransformTarget.position - (NavMeshHit.position + Vector3.up * 1.5f);
					// The ray is cast from eye height, 1.5 units above the sampled point, to the
					// enemy's target.
					RaycastHit[] hits = Physics.RaycastAll(NavMeshHit.position + Vector3.up * 1.5f,dir.normalized,dir.magnitude);
		        	
					// Hits come in no set order, so any single hit that is not excused below makes
					// the point blind.
					foreach(RaycastHit hit in hits)
					{
						// Triggers, the owner's own controller and the enemy itself never block the
						// view.
						if(hit.collider.isTrigger ||(hit.collider  == Owner.CharacterController) || hit.transform.IsChildOf(Owner.BlackBoard.DangerousEnemy.Transform))
							continue;
						canSee = false;
            			break;
					}
					Owner.BlackBoard.AiRecon.Positions[PosIndex].SeeEnemy = canSee;
				}
				else
				   Owner.BlackBoard.AiRecon.Positions[PosIndex].SeeEnemy = false;
				
				
				// This value changes only when the point does, so an enemy that moves while the
				// point stays put leaves it stale until the point shifts by more than a unit.
				Owner.BlackBoard.AiRecon.Positions[PosIndex].DistanceToNearestEnemy = Mission.Instance.GetDistanceToNearestEnemy(Owner.BlackBoard.AiRecon.Positions[PosIndex].Position,Owner);
			}
			
			PosIndex ++;
			if(PosIndex == Owner.BlackBoard.AiRecon.MaxPosition)
			   PosIndex = 0;
		}
		
	}
}
