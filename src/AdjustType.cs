/// <summary>
/// Six adjustment kinds, numbered 0 to 5 in declared order.
/// </summary>
public enum AdjustType
{
    adjustScale=0,

    adjustSprite,

    adjustPanel,

    adjustGird,

    adjustTweenPosition,

    adjustGuiTexture,
}
