/// <summary>
/// None is 0, so a default E_EventTypes is no event.
/// </summary>
public enum E_EventTypes
{
    None=0,

    EnemyInjuredMe,

    EnemyInjuredFriend,

    EnemyLost,

    PoliceAlarm,

    ProvokeToMe,

    ProvokeToOther,

    SayHelloToMe,

    SayHelloToOther,

    ThreatToMe,

    ThreatToOther,

    GiftToMe,
}
