/// <summary>
/// Normal is 0: ModeManager.ModeType starts at the default value, and the game starts in free
/// roaming. NONE (no mode pending) is Normal: free roaming has no mode to enter after a level load.
/// </summary>
public enum E_GameMode
{
    Normal=0,

    Collect,

    Move,

    Stolen,

    Run,

    Game,

    Basketball,

    Chemistry,

    Biology,

    English,

    Sling,

    Attack,

    FightClub,

    Talk,

    Tutorial,

    NONE = Normal,
}
