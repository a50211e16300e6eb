/*
 * Base fields shared by the mode data components, plus the serializable step and target entries
 * that they hold.
 */
using UnityEngine;

/// <summary>
/// 存储模式数据的基类,
/// 有任务类型，存储了待玩法的Exec中的TargetData和StepData
/// </summary>
public class ModeData : MonoBehaviour
{
    public E_TaskType TaskType;
    // 都有一个NpcPos
    public GameObject[] NpcPos;
    public GameObject Player;
    public StepData[] StepData;
    public TargetData[] TargetData;

    /// <summary>
    /// NonSerialized keeps IsSpical out of saved scene and prefab data, so a loaded object starts
    /// with false.
    /// </summary>
    [System.NonSerialized]
    public bool IsSpical;
}
// 暂时放在这里
[System.Serializable]
public class StepData
{
    public E_StepType Type;
    public int Id;

}
// 暂时放在这里
[System.Serializable]
public class TargetData
{
    public E_TargetType Type;
    public int Num;
}
