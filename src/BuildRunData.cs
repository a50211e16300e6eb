/*
 * Run builds a RunData object. The first pass counts N-named children to size NpcPos. The second
 * pass makes one marker per child. The child named exactly "Enemy" gets a SpawnPointEnemy copy
 * whose patrol points come from the source's Route list. Player and N-named markers are stored,
 * and any other child still gets a posed marker under the root with no reference to it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

public class BuildRunData : BuildDataBase
{
	public override void Run()
	{
		GameObject Obj = new GameObject();
        Obj.name = dataName;
		RunData RunData = Obj.AddComponent<RunData>();
		RunData.TaskType = TaskType;
        RunData.StepData = StepData;
        int count = transform.childCount;

		int npcnum = 0;
		for (int i = 0; i < count; i++)
		{
			if (transform.GetChild(i).name.StartsWith("N"))
			{
				npcnum++;
			}
		}
		RunData.NpcPos = new GameObject[npcnum];
		SpawnPointEnemy EnemyData = null;
		SpawnPointEnemy EnData = null;

        for (int i = 0; i < count; i++)
        {
            // A marker is made for every child, including children that match no branch.
            GameObject BuildObj = new GameObject();
            if (transform.GetChild(i).name == "Player")
            {
                RunData.Player = BuildObj;
                BuildObj.name = "Player";
            }
            else if (transform.GetChild(i).name == "Enemy")
            {
                BuildObj.transform.parent = Obj.transform;
                BuildObj.name = "Enemy";
                EnemyData = transform.GetChild(i).GetComponent<SpawnPointEnemy>();
                // Only EnemyType and InitState are copied here; the sight fields keep the
                // component's defaults.
                EnData = BuildObj.AddComponent<SpawnPointEnemy>();
                EnData.EnemyType = EnemyData.EnemyType;
                EnData.InitState = EnemyData.InitState;
                EnData.PatrolPoints = new List<GameObject>();
                if (EnemyData.Route == null)
                {
                    print("wrong route");
                }
                // Patrol points come from Route.list, not PatrolPoints. They are named point_0,
                // point_1 and so on and parented to the data root, not to the enemy marker.
                for (int j = 0; j < EnemyData.Route.list.Count; j++)
                {
                    GameObject PointObj = new GameObject();
                    PointObj.name = "point_" + j;
                    PointObj.transform.position = EnemyData.Route.list[j].transform.position;
                    PointObj.transform.rotation = EnemyData.Route.list[j].transform.rotation;
                    PointObj.transform.parent = Obj.transform;

                    // 添加了一个路径点，同时数据中store该路径点
                    EnData.PatrolPoints.Add(PointObj);
                }

                // If several children are named "Enemy", the last one in child order becomes
                // RunData.Enemy. The earlier copies stay in the scene.
                RunData.Enemy = EnData;
            }
            else if (transform.GetChild(i).name.StartsWith("N"))
            {
                string conver = Regex.Replace(transform.GetChild(i).name, "[^0-9]+", string.Empty);
                int id = int.Parse(conver);
                RunData.NpcPos[id] = BuildObj;
                BuildObj.name = "Npc" + conver;
            }
            BuildObj.transform.position = transform.GetChild(i).position;
            BuildObj.transform.rotation = transform.GetChild(i).rotation;
            BuildObj.transform.parent = Obj.transform;
        }
	}
}
