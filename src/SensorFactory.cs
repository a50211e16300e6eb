using UnityEngine;

/// <summary>
/// Factory to create all sensors stored in AiComponent
/// </summary>
class SensorFactory
{
     /// <summary>
    /// Create the sensor
    /// </summary>
    /// <param name="sensorType"></param>
    /// <param name="owner"></param>
    /// <returns></returns>
    public static SensorBase Create(E_SensorType sensorType,AgentHuman owner)
    {
        // Any type without a case here is logged and returns null, so callers must handle a null
        // sensor.
        switch(sensorType)
        {
        case E_SensorType.Positions:
            return new SensorPosition(owner);
        case E_SensorType.EyesAi:
            return new SensorEyesAI(owner);
        case E_SensorType.EyesPlayer:
            return new SensorEyesPlayer(owner);
        case E_SensorType.GenPos:
            return new SensorGenPos(owner);
        }
        Debug.LogError("SensorFactory -  unknow type " + sensorType);
        return null;
    }
}
