/// <summary>
/// The side of an AI that the player ran into (Utils.isRight picks RIGHT).
/// </summary>
public enum E_AIHit
{
    LEFT=0,

    RIGHT,
}
