/// <summary>
/// A spawn point on a road.
/// </summary>
public class SpawnRoad : SpawnPoint
{
}
