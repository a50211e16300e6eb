using UnityEngine;

/// <summary>
/// Objs has 1 slot for TransSinglePost, else 3; Enemys follows child order.
/// </summary>
public class MoveData : ModeData
{
    public E_MoveModeType MoveType;
	// Stand 和 LR 型
	/// <summary>
	/// Stand玩法0~pos0,LR玩法0~pos0,1~pos1.
	/// </summary>
	public GameObject[] Objs;
    public E_SceneType SceneType;
    public E_MoveObjType ObjType;

    /// <summary>
    /// 进攻玩法中的Enemys
    /// </summary>
    public SpawnPointEnemy[] Enemys;
}
