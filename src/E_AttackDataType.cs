/// <summary>
/// Goal of an attack mission, set on BuildAttackData in the editor.
/// </summary>
public enum E_AttackDataType
{
    KillSpec=0,

    KillAll,

    KillBoss,

    KillPatrol,

    ProtectTarget,

    Holdback,
}
