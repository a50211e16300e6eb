/// <summary>
/// In InventoryMenu's header order: gloves, bat, sling, hat.
/// </summary>
public enum E_InventoryType
{
    GLOVES=0,

    BAT,

    SLING,

    HAT,
}
