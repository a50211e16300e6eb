/*
 * Mode data for the stolen mode: one item, its type, the scene type and the enemies.
 */
using UnityEngine;

public class StolenData : ModeData
{
    //物件
    public GameObject Obj;
    public E_StolenObjType ObjType;
    public E_SceneType SceneType;
    //敌人
    public SpawnPointEnemy[] Enmeys;
}
