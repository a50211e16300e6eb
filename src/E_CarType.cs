/// <summary>
/// The value is both the index into RocketManager.GameCarCache and the prefab number
/// (Rocket/Car0..5). Red, Blue and Pink are the moving cars taken from caches 1 to 3; caches 0
/// and 5 hold the cars that keep to their lane, Truck being 5.
/// </summary>
public enum E_CarType
{
    Red=1,

    Blue=2,

    Pink=3,

    Truck=5,
}
