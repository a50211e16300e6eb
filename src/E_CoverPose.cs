/// <summary>
/// Cover stances; None is last, so the default is Stand.
/// </summary>
public enum E_CoverPose
{
    Stand,
    Crouch,
    None
}
