/// <summary>
/// One point of a RoadInfo's road, set in the inspector.
/// </summary>
[System.Serializable]
public class RoadPointInfo
{
}
