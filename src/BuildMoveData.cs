/*
 * Run builds a MoveData object from this object's children. Objs has fixed slots, and
 * SpawnPointEnemy children are counted to size Enemys. Each child then becomes a marker. Player is
 * set directly, N-named children fill NpcPos by their number, children with SpawnPointEnemy become
 * enemy copies in child order, and all remaining children fill Objs in child order. Every marker
 * takes its source child's pose under the new root.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;


/// <summary>
/// 转移玩法数据，只实例化物件，不构造关系
/// </summary>
[ExecuteInEditMode]
public class BuildMoveData : BuildDataBase
{
    public E_MoveModeType MoveType;
    public E_SceneType SceneType;
    public E_MoveObjType ObjType;
    public override void Run()
    {
        GameObject MoveDataObj = new GameObject();
        MoveDataObj.name = dataName;
        MoveData MoveData = MoveDataObj.AddComponent<MoveData>();
        MoveData.MoveType = MoveType;
        MoveData.TaskType = TaskType;
        MoveData.SceneType = SceneType;
        int count = transform.childCount;
        // The Objs size does not depend on the child count: 1 slot for TransSinglePost and 3
        // otherwise. A fourth plain child would overrun it.
        if (TaskType == E_TaskType.TransSinglePost)
        {
            MoveData.Objs = new GameObject[1];
        }
        else
        {
            MoveData.Objs = new GameObject[3];
        }


        MoveData.ObjType = ObjType;


        // 首先求子物体分类数量
        int enemynum = 0;
        int objnum = 0;
        int npcnum = 0;
        int bossnum = 0;

        for (int i = 0; i < count; i++)
        {
            if (transform.GetChild(i).name.StartsWith("N"))
            {
                npcnum++;
            }

            // Children are counted here by component alone, regardless of their name.
            if (transform.GetChild(i).GetComponent<SpawnPointEnemy>() != null)
            {
                bossnum++;
                // Enemy数量为 含有SpawnPointEnemy的对象数量，包括了场景中的一般敌人。
            }
        }

        MoveData.NpcPos = new GameObject[npcnum];
        MoveData.StepData = StepData;
        MoveData.Enemys = new SpawnPointEnemy[bossnum];

        for (int i = 0; i < count; i++)
        {
            GameObject BuildObj = new GameObject();
            if (transform.GetChild(i).name == "Player")
            {
                MoveData.Player = BuildObj;
                BuildObj.name = "Player";
            }
            else if (transform.GetChild(i).name.StartsWith("N"))
            {
                string conver = Regex.Replace(transform.GetChild(i).name, "[^0-9]+", string.Empty);
                int id = int.Parse(conver);
                MoveData.NpcPos[id] = BuildObj;
                BuildObj.name = "Npc" + conver;
            }
            else if (transform.GetChild(i).GetComponent<SpawnPointEnemy>() != null)
            {
                BuildObj.transform.position = transform.GetChild(i).position;
                BuildObj.transform.rotation = transform.GetChild(i).rotation;
                BuildObj.transform.parent = MoveDataObj.transform;

                SpawnPointEnemy SpawnData = transform.GetChild(i).GetComponent<SpawnPointEnemy>();
                SpawnPointEnemy BossData = BuildObj.AddComponent<SpawnPointEnemy>();
                BossData.EnemyType = SpawnData.EnemyType;
                BossData.InitState = SpawnData.InitState;
                BossData.InitSightFov = SpawnData.InitSightFov;
                BossData.InitSightRange = SpawnData.InitSightRange;
                BossData.PatrolPoints = new List<GameObject>();

                for (int j = 0; j < SpawnData.PatrolPoints.Count; j++)
                {
                    GameObject PointObj = new GameObject();
                    PointObj.name = "point" + j;
                    PointObj.transform.position = SpawnData.PatrolPoints[j].transform.position;
                    PointObj.transform.rotation = SpawnData.PatrolPoints[j].transform.rotation;
                    PointObj.transform.parent = BuildObj.transform;

                    BossData.PatrolPoints.Add(PointObj);
                }

                // Enemies take consecutive slots in child order, so child names do not matter; the
                // first enemy child becomes Enemy0.
                BuildObj.name = "Enemy" + (enemynum);
                MoveData.Enemys[enemynum++] = BossData;

            }
            else
            {
                // Items also follow child order, counted by objnum.
                MoveData.Objs[objnum] = BuildObj;
                BuildObj.name = "Obj" + objnum;
                objnum++;
            }


            // The pose and parent are copied after the branch for every kind of child, so each
            // marker matches its source child.
            BuildObj.transform.position = transform.GetChild(i).position;
            BuildObj.transform.rotation = transform.GetChild(i).rotation;
            BuildObj.transform.parent = MoveDataObj.transform;
        }
    }
}
