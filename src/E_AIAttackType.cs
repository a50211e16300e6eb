/// <summary>
/// Melee is 0, so a default E_AIAttackType is Melee.
/// </summary>
public enum E_AIAttackType
{
    Melee=0,

    Remote,
}
