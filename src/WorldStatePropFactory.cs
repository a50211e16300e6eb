/*
 * Hands out world-state properties from one pool shared by every value kind. Each Create overload
 * takes a pooled property if one is waiting, otherwise constructs a new one, then sets its key and
 * stamps it with the time since the level loaded. Return tags a property with the key Count and
 * pushes it back, whatever kind it held, for any later Create to reuse.
 */
using UnityEngine;
using Sage;
using System.Collections;

public static class WorldStatePropFactory
{
    private static Queue<WorldStateProp> m_UnusedProps = new Queue<WorldStateProp>();

    public static WorldStateProp Create(E_PropKey key, bool state)
    {
        WorldStateProp prop = null;
        // A reused property gets only the new value field and its kind; fields for other kinds
        // keep whatever the previous use left in them.
        if (m_UnusedProps.Count > 0)
        {
            prop = m_UnusedProps.Pop();
            prop.Bool = state;
            prop.PropType = E_PropType.Bool;
        }
        else
            prop = new WorldStateProp(state);

        // Time is in seconds since the current level loaded, set on both the reused and the new
        // path.
        prop.Time = Time.timeSinceLevelLoad;
        prop.PropKey = key;
        return prop;
    }

    public static WorldStateProp Create(E_PropKey key, int state)
    {
        WorldStateProp prop;
        if (m_UnusedProps.Count > 0)
        {
            prop = m_UnusedProps.Pop();
            prop.Int = state;
            prop.PropType = E_PropType.Int;
        }
        else
            prop = new WorldStateProp(state);

        prop.Time = Time.timeSinceLevelLoad;
        prop.PropKey = key;
        return prop;
    }

    public static WorldStateProp Create(E_PropKey key, float state)
    {
        WorldStateProp prop;
        if (m_UnusedProps.Count > 0)
        {
            prop = m_UnusedProps.Pop();
            prop.Float = state;
        }
        else
            prop = new WorldStateProp(state);

        prop.Time = Time.timeSinceLevelLoad;
        prop.PropKey = key;
        // Here the kind is set after both paths rather than only on the reused one, so new float
        // properties are also marked Float.
        prop.PropType = E_PropType.Float;
        return prop;
    }
	
	public static WorldStateProp Create(E_PropKey key, AgentHuman state)
    {
        WorldStateProp prop = null;
        if (m_UnusedProps.Count > 0)
        {
            prop = m_UnusedProps.Pop();
            prop.Agent = state;
            prop.PropType = E_PropType.Agent;
        }
        else
            prop = new WorldStateProp(state);

        prop.Time = Time.timeSinceLevelLoad;
        prop.PropKey = key;
        return prop;
    }
    public static WorldStateProp Create(E_PropKey key, Vector3 vector)
    {
        WorldStateProp prop = null;
        if (m_UnusedProps.Count > 0)
        {
            prop = m_UnusedProps.Pop();
            prop.Vector = vector;
            prop.PropType = E_PropType.Vector;
        }
        else
            prop = new WorldStateProp(vector);

        prop.Time = Time.timeSinceLevelLoad;
        prop.PropKey = key;
        return prop;
    }

    public static WorldStateProp Create(E_PropKey key, E_EventTypes state) 
	{
        WorldStateProp prop = null;
        if (m_UnusedProps.Count > 0)
        {
            prop = m_UnusedProps.Pop();
            prop.EventType = state;
            prop.PropType = E_PropType.Event;
        }
        else
            prop = new WorldStateProp(state);
        
        prop.Time = Time.timeSinceLevelLoad;
        prop.PropKey = key;
		return prop;
	}

    public static void Return(WorldStateProp prop)
    {
        // The key Count marks the property as returned while it waits in the pool, until a Create
        // overload sets the key again.
        prop.PropKey = E_PropKey.Count;
        m_UnusedProps.Push(prop);
    }
}
