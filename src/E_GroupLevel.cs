/// <summary>
/// A group's attitude from its respect, lowest first; see Utils.GetGroupLevel for the bands.
/// </summary>
public enum E_GroupLevel
{
    Hate=0,

    Normal,

    Frendly,

    Repect,

    Worship,
}
