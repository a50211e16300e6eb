using UnityEngine;

/// <summary>
/// 收集示例
/// </summary>
public class CollectData : ModeData
{
    public E_CollectObjType ObjType;
    /// <summary>
    /// Items are stored in scene child order; lenNum holds all of them or half.
    /// </summary>
    public GameObject[] Objs;
    // 我用这个代表是LR型或Stand型；
    // LR长度可以为Objs.long/2
    public int lenNum;
}
