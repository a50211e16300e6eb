using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's eyes: the nearest living agent in front within melee range is the one to talk to
/// or kiss (Desires.MeleeTarget), the nearest in front within combat range the one to aim at
/// (Desires.RemoteTarget).
/// </summary>
public class SensorEyesPlayer : SensorBase
{
	public SensorEyesPlayer(AgentHuman owner) : base(owner)
	{
	}

	public override void Update()
	{
		BlackBoard bb = Owner.BlackBoard;
		AgentHuman melee = null, remote = null;
		float meleeDistance = bb.MeleeRange, remoteDistance = bb.CombatRange;
		List<GameObject> agents = Mission.Instance.GetActiveAgents();
		for (int i = 0; i < agents.Count; i++)
		{
			AgentHuman agent = agents[i].GetComponent<AgentHuman>();
			if (agent == null || agent == Owner || !agent.IsAlive || !Owner.IsHumanFoward(agent.Position))
				continue;
			float distance = Vector3.Distance(agent.Position, Owner.Position);
			if (distance < meleeDistance)
			{
				meleeDistance = distance;
				melee = agent;
			}
			if (distance < remoteDistance)
			{
				remoteDistance = distance;
				remote = agent;
			}
		}
		bb.Desires.MeleeTarget = melee;
		bb.Desires.RemoteTarget = remote;
	}
}
