using UnityEngine;

/// <summary>
/// A hit AgentHuman.OnProjectileHit queues: the attacking agent and the seconds left until the
/// hit is applied.
/// </summary>
public class AgentPro {
	public AgentHuman agent;
	public float timeToInjury;
}
