/// <summary>
/// None is 0, so a default E_CheckType means no check button is offered.
/// </summary>
public enum E_CheckType
{
    None=0,

    Start,

    Game,
}
