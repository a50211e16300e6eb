/// <summary>
/// Cover side values; Unknown is first, so it's the default.
/// </summary>
public enum E_CoverDirection
{
    Unknown,
    Middle,
    Left,
    Right
}
