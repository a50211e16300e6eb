using UnityEngine;
/// <summary>
/// 玩法数据，模式数据基类
/// 存储了玩法Npc的逻辑位置和实际位置
/// </summary>
public class NpcData : MonoBehaviour
{
    /// <summary>
    /// Same name as ModeData.NpcPos, but NpcData does not derive from ModeData.
    /// </summary>
    public GameObject[] NpcPos;
}
