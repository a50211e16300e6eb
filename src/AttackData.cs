/*
 * Holds an attack level's enemy spawn points, attack type, group ids and target count.
 */
using UnityEngine;

/// <summary>
/// 攻击模式示例类
/// </summary>
public class AttackData : ModeData
{
	public SpawnPointEnemy[] Enmeys;
    public E_AttackDataType AttackType;
    public int[] GroupId;
    public int TargetNum;
}
