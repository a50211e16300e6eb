/// <summary>
/// None is 0 and is the value of an unset field.
/// </summary>
public enum E_CoverState
{
    None,

    Middle,             //process between Edge and Aim

    Edge,               //on cover

    Aim,                //ready to fire
}
