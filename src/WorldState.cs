using UnityEngine;

/// <summary>
/// What an agent holds true about the world: at most one WorldStateProp per E_PropKey, null for a
/// key never set. Goals keep the state they want, and actions their preconditions and effects, in a
/// WorldState of their own. The planner works on copies of the prop array and never returns those
/// props to the factory.
/// </summary>
public class WorldState
{
	private WorldStateProp[] m_Props = new WorldStateProp[(int)E_PropKey.Count];

	public WorldStateProp GetWSProperty(E_PropKey key)
	{
		return m_Props[(int)key];
	}

	/// <summary>
	/// Setting the value a key already holds keeps the prop as it is.
	/// </summary>
	public void SetWSProperty(E_PropKey key, bool value)
	{
		WorldStateProp prop = m_Props[(int)key];
		if (prop == null || prop.PropType != E_PropType.Bool || prop.Bool != value)
			Set(key, WorldStatePropFactory.Create(key, value));
	}

	public void SetWSProperty(E_PropKey key, Vector3 value)
	{
		WorldStateProp prop = m_Props[(int)key];
		if (prop == null || prop.PropType != E_PropType.Vector || prop.Vector != value)
			Set(key, WorldStatePropFactory.Create(key, value));
	}

	public void SetWSProperty(E_PropKey key, E_EventTypes value)
	{
		WorldStateProp prop = m_Props[(int)key];
		if (prop == null || prop.PropType != E_PropType.Event || prop.EventType != value)
			Set(key, WorldStatePropFactory.Create(key, value));
	}

	/// <summary>
	/// Takes over the value of a prop owned by another state, such as an action's effect.
	/// </summary>
	public void SetWSProperty(E_PropKey key, WorldStateProp other)
	{
		switch (other.PropType)
		{
		case E_PropType.Bool:
			SetWSProperty(key, other.Bool);
			break;
		case E_PropType.Vector:
			SetWSProperty(key, other.Vector);
			break;
		case E_PropType.Event:
			SetWSProperty(key, other.EventType);
			break;
		}
	}

	private void Set(E_PropKey key, WorldStateProp prop)
	{
		if (m_Props[(int)key] != null)
			WorldStatePropFactory.Return(m_Props[(int)key]);
		m_Props[(int)key] = prop;
	}

	public void Reset()
	{
		for (int i = 0; i < m_Props.Length; i++)
		{
			if (m_Props[i] != null)
			{
				WorldStatePropFactory.Return(m_Props[i]);
				m_Props[i] = null;
			}
		}
	}

	/// <summary>
	/// Writes every prop of this state into the other one.
	/// </summary>
	public void ApplyTo(WorldState other)
	{
		for (int i = 0; i < m_Props.Length; i++)
			if (m_Props[i] != null)
				other.SetWSProperty((E_PropKey)i, m_Props[i]);
	}

	public bool IsSatisfiedIn(WorldState other)
	{
		return CountUnsatisfied(other.m_Props) == 0;
	}

	#region Planning
	public WorldStateProp[] CopyProps()
	{
		return (WorldStateProp[])m_Props.Clone();
	}

	/// <summary>
	/// How many of this state's props the given props do not hold with the same value.
	/// </summary>
	public int CountUnsatisfied(WorldStateProp[] props)
	{
		int count = 0;
		for (int i = 0; i < m_Props.Length; i++)
			if (m_Props[i] != null && !m_Props[i].IsEqual(props[i]))
				count++;
		return count;
	}

	/// <summary>
	/// A copy of the given props with this state's props put over them.
	/// </summary>
	public WorldStateProp[] ApplyTo(WorldStateProp[] props)
	{
		WorldStateProp[] result = (WorldStateProp[])props.Clone();
		for (int i = 0; i < m_Props.Length; i++)
			if (m_Props[i] != null)
				result[i] = m_Props[i];
		return result;
	}
	#endregion
}
