using UnityEngine;

/// <summary>
/// Holds an agent's sensors, one per E_SensorType, and updates the active ones each frame while the
/// agent lives. A respawn from a spawn point (Activate) resets them.
/// </summary>
[RequireComponent(typeof(AgentHuman))]
public class ComponentSensors : MonoBehaviour
{
	private AgentHuman Owner;
	private SensorBase[] Sensors = new SensorBase[(int)E_SensorType.Count];

	void Awake()
	{
		Owner = GetComponent<AgentHuman>();
	}

	public void AddSensor(E_SensorType type, bool active)
	{
		SensorBase sensor = SensorFactory.Create(type, Owner);
		if (sensor != null)
			sensor.Active = active;
		Sensors[(int)type] = sensor;
	}

	public SensorBase GetSensor(E_SensorType type)
	{
		return Sensors[(int)type];
	}

	void Activate(SpawnPoint spawn)
	{
		foreach (SensorBase sensor in Sensors)
			if (sensor != null)
				sensor.Reset();
	}

	void Update()
	{
		if (!Owner.IsAlive)
			return;
		foreach (SensorBase sensor in Sensors)
			if (sensor != null && sensor.Active)
				sensor.Update();
	}

	void OnDrawGizmos()
	{
		foreach (SensorBase sensor in Sensors)
			if (sensor != null && sensor.Active)
				sensor.DebugDraw();
	}
}
