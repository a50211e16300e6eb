using UnityEngine;

public enum E_MPGameType
{
    DeathMatch = 0,
    ZoneControl,
    /// <summary>
    /// None is 2, so a default E_MPGameType is DeathMatch, not None.
    /// </summary>
    None,
}

public enum E_MPPlayerHostType
{
    Owner = 0,
    Server, //have avatar
    Proxy,  //have no avatar
}

public enum E_MPServerType
{
    Dedicated = 0,     //Dedicated Server
    Host,              //Host play as a Server
}

static class MPSettings
{
    public const float Version = 1.0f;
}
