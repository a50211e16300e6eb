/// <summary>
/// Three values, X, Y and XY, numbered 0, 1 and 2 in order.
/// </summary>
public enum UVDirection
{
    X=0,

    Y,

    XY,
}
