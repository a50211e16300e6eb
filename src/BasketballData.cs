/*
 * Holds basketball mode settings: basket type, stand object, prop count and ball count.
 */
using UnityEngine;

public class BasketballData : ModeData
{
    // 虽然是单篮筐，但是还是View出来吧
    public E_BasketType Type;
    public GameObject Stand;
    // 道具数量
    public int PropNum;
    public int BallNum;
}
