/// <summary>
/// Blocking phases; None is -1, so Start is zero.
/// </summary>
public enum E_BlockState
{
    None=-1,
    Start,
    Loop,
    End,
    HitBlocked,
    Failed
}
