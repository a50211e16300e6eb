using UnityEngine;

/// <summary>
/// One value of the world state under its E_PropKey. PropType says which of the value fields holds
/// it; WorldStatePropFactory pools and retypes them.
/// </summary>
public class WorldStateProp
{
	public E_PropKey PropKey;
	public E_PropType PropType;
	public float Time;

	public bool Bool;
	public int Int;
	public float Float;
	public Vector3 Vector;
	public AgentHuman Agent;
	public E_EventTypes EventType;

	public WorldStateProp(bool state) { Bool = state; PropType = E_PropType.Bool; }
	public WorldStateProp(int state) { Int = state; PropType = E_PropType.Int; }
	public WorldStateProp(float state) { Float = state; PropType = E_PropType.Float; }
	public WorldStateProp(Vector3 state) { Vector = state; PropType = E_PropType.Vector; }
	public WorldStateProp(AgentHuman state) { Agent = state; PropType = E_PropType.Agent; }
	public WorldStateProp(E_EventTypes state) { EventType = state; PropType = E_PropType.Event; }

	public bool GetBool()
	{
		return Bool;
	}

	public E_EventTypes GetEvent()
	{
		return EventType;
	}

	/// <summary>
	/// Same type and same value.
	/// </summary>
	public bool IsEqual(WorldStateProp other)
	{
		if (other == null || other.PropType != PropType)
			return false;
		switch (PropType)
		{
		case E_PropType.Bool:
			return Bool == other.Bool;
		case E_PropType.Vector:
			return Vector == other.Vector;
		case E_PropType.Event:
			return EventType == other.EventType;
		}
		return false;
	}
}
