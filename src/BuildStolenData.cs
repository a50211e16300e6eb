/*
 * Run builds a StolenData object. The first pass counts N-named children and children with
 * SpawnPointEnemy to size the arrays. The second pass sorts each child into the player marker, an
 * NPC slot by name number, the single item, or an enemy copy. An enemy copy also gets new patrol
 * point objects. Each marker copies its child's pose and is parented under the new root.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

/// <summary>
/// 通过敌人的位置和巡逻点构造的Data
/// </summary>
public class BuildStolenData : BuildDataBase
{
    public E_SceneType SceneType;
    public E_StolenObjType ObjType;
    public override void Run()
    {

		GameObject Obj = new GameObject();
        Obj.name = dataName;
		StolenData StolenData = Obj.AddComponent<StolenData>();
        StolenData.SceneType = SceneType;
        StolenData.TaskType = TaskType;
        int count = transform.childCount;
		// enemynum is the fill cursor for Enmeys, while bossnum is the total that sizes it.
		int enemynum = 0;
		int npcnum = 0;
		int bossnum = 0;
		for (int i = 0; i < count; i++)
		{
			if (transform.GetChild(i).name.StartsWith("N"))
			{
				npcnum++;
			}
			if (transform.GetChild(i).GetComponent<SpawnPointEnemy>() != null)
			{
				bossnum++;
			}
		}
        StolenData.StepData = StepData;
        StolenData.NpcPos = new GameObject[npcnum];
		StolenData.Enmeys = new SpawnPointEnemy[bossnum];
        StolenData.ObjType = ObjType;

        for (int i = 0; i < count; i++)
		{
			GameObject BuildObj = new GameObject();
			if (transform.GetChild(i).name == "Player")
			{
				StolenData.Player = BuildObj;
				BuildObj.name = "Player";

				BuildObj.transform.position = transform.GetChild(i).position;
                BuildObj.transform.rotation = transform.GetChild(i).rotation;
                BuildObj.transform.parent = Obj.transform;
			}
			else if (transform.GetChild(i).name.StartsWith("N"))
			{
				string conver = Regex.Replace(transform.GetChild(i).name, "[^0-9]+", string.Empty);
				int id = int.Parse(conver);
				StolenData.NpcPos[id] = BuildObj;
				BuildObj.name = "Npc" + conver;

                BuildObj.transform.position = transform.GetChild(i).position;
                BuildObj.transform.rotation = transform.GetChild(i).rotation;
                BuildObj.transform.parent = Obj.transform;
			}
			else if (transform.GetChild(i).GetComponent<SpawnPointEnemy>() == null)
			{
				// There is one item slot, so with several such children the last one in child
				// order is kept. Each of them still gets its own marker.
				StolenData.Obj = BuildObj;
				BuildObj.name = "Obj";

                BuildObj.transform.position = transform.GetChild(i).position;
                BuildObj.transform.rotation = transform.GetChild(i).rotation;
                BuildObj.transform.parent = Obj.transform;
			}
			else
			{

                BuildObj.transform.position = transform.GetChild(i).position;
                BuildObj.transform.rotation = transform.GetChild(i).rotation;
                BuildObj.transform.parent = Obj.transform;

                // Enemies are numbered in child order through enemynum, so their names need not be
                // numeric.
                BuildObj.name = "Enemy" + enemynum;
                // 构造一个Boss对象
                SpawnPointEnemy SpawnData = transform.GetChild(i).GetComponent<SpawnPointEnemy>();
				SpawnPointEnemy BossData = BuildObj.AddComponent<SpawnPointEnemy>();
				BossData.EnemyType = SpawnData.EnemyType;
				BossData.InitState = SpawnData.InitState;
                BossData.InitSightFov = SpawnData.InitSightFov;
				BossData.InitSightRange = SpawnData.InitSightRange;
				BossData.PatrolPoints = new List<GameObject>();
				// Patrol points are recreated under the enemy marker with the same world pose as
				// the source points.
				for (int j = 0; j < SpawnData.PatrolPoints.Count; j++)
				{
					GameObject PointObj = new GameObject();
					PointObj.name = "point" + j;
					PointObj.transform.position = SpawnData.PatrolPoints[j].transform.position;
                    PointObj.transform.rotation = SpawnData.PatrolPoints[j].transform.rotation;
                    PointObj.transform.parent = BuildObj.transform;

					BossData.PatrolPoints.Add(PointObj);
				}
				
				StolenData.Enmeys[enemynum] = BossData;
				enemynum++;
			}
        }
	}
}
