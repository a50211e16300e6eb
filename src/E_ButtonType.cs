/// <summary>
/// Index into DialogGame.ButtonArry, so the order must match the array in the scene. Greet, Gift,
/// Kiss and Provoke are slots 8 to 11, which UIPlaying.SetAllButtonInChangeWeapon leaves alone,
/// and Drink is slot 18, which UIPlaying.SetDrinkNum uses directly.
/// </summary>
public enum E_ButtonType
{
    Attack=0,

    Jump,

    Shot,

    WeaponChange,

    ChangeView,

    Dodge,

    Disrupt,

    Speed,

    Greet,

    Gift,

    Kiss,

    Provoke,

    Interaction,

    Portal,

    Shop,

    Pick,

    Check,

    Drop,

    Drink,
}
