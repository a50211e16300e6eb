/// <summary>
/// Nerds to Preppies are 0 to 3 and index GameData.RepuNum and GlobeData.GroupName. Security has
/// no respect slot.
/// </summary>
public enum E_GroupType
{
    Nerds=0,

    Bullies,

    Jocks,

    Preppies,

    Security,
}
