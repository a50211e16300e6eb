/// <summary>
/// Four crime kinds; InjuryMan is 0, so it is the default.
/// </summary>
public enum E_CrimeType
{
    InjuryMan=0,

    InjuryWoman,

    InjuryPolice,

    ProvokePolice,
}
