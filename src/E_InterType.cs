/// <summary>
/// Three interaction kinds; Greet is 0, so it is the default.
/// </summary>
public enum E_InterType
{
    Greet=0,

    Gift,

    Kiss,
}
