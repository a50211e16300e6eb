using UnityEngine;

/// <summary>
/// Something an agent learned: what happened (Type), who did it (Agent) and where (Position). It
/// counts Delay seconds after Memory took it in, for LiveTime seconds.
/// </summary>
public class Fact
{
	public E_EventTypes Type;
	public Vector3 Position;
	public AgentHuman Agent;
	public float Delay;
	public float LiveTime;
	public float AddTime;

	public bool IsValid()
	{
		return Time.timeSinceLevelLoad >= AddTime + Delay && !IsExpired();
	}

	public bool IsExpired()
	{
		return Time.timeSinceLevelLoad > AddTime + Delay + LiveTime;
	}
}
