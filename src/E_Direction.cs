/// <summary>
/// Directions numbered from zero; None comes last with value four.
/// </summary>
public enum E_Direction
{
    Forward=0,

    Backward,

    Left,

    Right,

    None
}
