/// <summary>
/// One entry of a BlockLine, set in the inspector.
/// </summary>
[System.Serializable]
public class BlockDate
{
}
