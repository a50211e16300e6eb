/// <summary>
/// Hit body regions numbered from zero, Body first, Hat last.
/// </summary>
public enum E_BodyPart 
{
    Body=0,

    Head,

    LeftArm,

    RightArm,

    LeftLeg,

    RightLeg,

    Hat,
}
