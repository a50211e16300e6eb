/// <summary>
/// HARD is cash (moneyNum) and SOFT is gems (gemNum), matching the tables' priceType 0 and 1.
/// COLLECT marks an item that is not sold but unlocked by collecting.
/// </summary>
public enum ECurrencyType
{
    HARD=0,

    SOFT,

    COLLECT,
}
