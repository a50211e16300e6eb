using UnityEngine;

/// <summary>
/// Holds an agent together with the float named timeToInjury; nothing in this file reads or writes
/// either field.
/// </summary>
public class AgentPro {
	public AgentHuman agent;
	public float timeToInjury;
}
