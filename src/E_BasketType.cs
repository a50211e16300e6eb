/// <summary>
/// BasketBallManager casts its ClassType table to this: 0 is E_Chance (shoot a number of balls in
/// the time), 1 is the scoring game, which is told apart only by not being E_Chance.
/// </summary>
public enum E_BasketType
{
    E_Chance=0,
}
