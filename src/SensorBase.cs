/// <summary>
/// A sense of an agent that ComponentSensors updates every frame while Active.
/// </summary>
public abstract class SensorBase
{
	protected AgentHuman Owner;
	public bool Active;

	public SensorBase(AgentHuman owner)
	{
		Owner = owner;
	}

	public abstract void Update();

	public virtual void Reset()
	{
	}

	public virtual void DebugDraw()
	{
	}
}
