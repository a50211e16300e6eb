/*
 * Run builds a FightClubData object. The first pass copies the Player child's pose into a player
 * marker. The second pass treats every other child as an enemy spawn point whose name is its
 * integer slot. For each one it copies the enemy settings and makes new patrol point objects under
 * the enemy copy. No NPC markers are built here.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildFightClubData : BuildDataBase
{
	public int[] GroupId;

	public override void Run()
	{
		// 实例化
		GameObject Obj = new GameObject();
		Obj.name = dataName;
		FightClubData FightClubData = Obj.AddComponent<FightClubData>();
		FightClubData.TaskType = TaskType;
		FightClubData.GroupId = GroupId;

		int count = transform.childCount;

		for (int i = 0; i < count; i++)
		{

			if (transform.GetChild(i).name == "Player")
			{
				GameObject PlayerObj = new GameObject();

				FightClubData.Player = PlayerObj;
				PlayerObj.name = "Player";
				PlayerObj.transform.position = transform.GetChild(i).position;
				PlayerObj.transform.rotation = transform.GetChild(i).rotation;
				PlayerObj.transform.parent = Obj.transform;
			}
		}

		int Id=0;

		// Every non-Player child is treated as an enemy. The size assumes exactly one Player
		// child, with enemy names running from 0 to count-2. An N-named child would fail
		// int.Parse.
		FightClubData.Enmeys = new SpawnPointEnemy[count - 1];



		for (int i = 0; i < count; i++)
		{
			if (transform.GetChild(i).name != "Player")
			{
				GameObject BuildObj = new GameObject();

				Id = int.Parse(transform.GetChild(i).name);
				BuildObj.transform.position = transform.GetChild(i).position;
				BuildObj.transform.rotation = transform.GetChild(i).rotation;
				BuildObj.transform.parent = Obj.transform;
				BuildObj.name = "Enemy" + Id;
				// 构造一个FightClubDataObj对象
				SpawnPointEnemy SpawnData = transform.GetChild(i).GetComponent<SpawnPointEnemy>();
				SpawnPointEnemy EnData = BuildObj.AddComponent<SpawnPointEnemy>();
				EnData.EnemyType = SpawnData.EnemyType;
				EnData.InitState = SpawnData.InitState;
				EnData.InitSightFov = SpawnData.InitSightFov;
				EnData.InitSightRange = SpawnData.InitSightRange;
				EnData.PatrolPoints = new List<GameObject>();
				// Patrol points are recreated as point0, point1 and so on under the enemy copy,
				// with the same world pose as the source points.
				for (int j = 0; j < SpawnData.PatrolPoints.Count; j++)
				{
					GameObject PointObj = new GameObject();
					PointObj.name = "point" + j;
					PointObj.transform.position = SpawnData.PatrolPoints[j].transform.position;
					PointObj.transform.rotation = SpawnData.PatrolPoints[j].transform.rotation;
					PointObj.transform.parent = BuildObj.transform;

					EnData.PatrolPoints.Add(PointObj);
				}
				FightClubData.Enmeys[Id] = EnData;
			}
		}
	}
}
