/// <summary>
/// Normal is 0, so a default E_BoxingType is a normal punch.
/// </summary>
public enum E_BoxingType
{
    Normal=0,

    Disrupt,
}
