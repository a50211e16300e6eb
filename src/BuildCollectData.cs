/*
 * Run builds a CollectData object. The first pass counts N-named children as NPCs and every other
 * non-Player child as an object. The second pass makes one marker per child with that child's
 * pose. NPC markers go into NpcPos by the number in their name, and object markers go into Objs in
 * child order. Finally Run sets lenNum and parents every marker under the new root.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class BuildCollectData : BuildDataBase
{
    public E_CollectObjType ObjType;

	public override void Run()
	{
		int NpcCount = 0;
        int AttackObjCount=0;
		// 实例化
		GameObject Obj = new GameObject();
        Obj.name = dataName;
		CollectData CollectData = Obj.AddComponent<CollectData>();
		CollectData.TaskType = TaskType;
        CollectData.ObjType = ObjType;

        int count = transform.childCount;

        for (int i = 0; i < count; i++)
        {
            if (transform.GetChild(i).name == "Player")
            {
                continue;
            }
            if (transform.GetChild(i).name.StartsWith("N"))
            {
                NpcCount++;
            }
            else
            {
                AttackObjCount++;
            }
        }

        CollectData.Objs = new GameObject[AttackObjCount];
        // Npc要按编号顺序
        CollectData.NpcPos = new GameObject[NpcCount];

        int Id = 0;
        int NpcId = 0;

        for (int i = 0; i < count; i++)
        {
            // A marker is made for every child, including Player, and its pose is copied after the
            // branch below.
            GameObject BuildObj = new GameObject();

            if (transform.GetChild(i).name == "Player")
            {
                CollectData.Player = BuildObj;
                BuildObj.name = "Player";
            }
            else if (transform.GetChild(i).name.StartsWith("N"))
            {
                string conver = Regex.Replace(transform.GetChild(i).name, "[^0-9]+", string.Empty);
                NpcId = int.Parse(conver);
                CollectData.NpcPos[NpcId] = BuildObj;
                BuildObj.name = "Npc" + conver;
            }
            else
            {
                // Objects take consecutive slots in child order, so their names need not be
                // numeric; the first one becomes Obj0.
                CollectData.Objs[Id] = BuildObj;
                BuildObj.name = "Obj" + Id;
                Id++;
            }
            
            BuildObj.transform.position = transform.GetChild(i).position;
            BuildObj.transform.rotation = transform.GetChild(i).rotation;
        }

        // lenNum is the full object count for TransSinglePost and half of it otherwise, rounded
        // down: 5 objects give 2.
        if (TaskType == E_TaskType.TransSinglePost)
        {
            CollectData.lenNum = CollectData.Objs.Length;
        }
        else
        {
            CollectData.lenNum = CollectData.Objs.Length / 2;
        }

        // Markers were posed in world space before parenting, and setting transform.parent keeps
        // their world positions.
        for (int i = 0; i < AttackObjCount; i++)
        {
            CollectData.Objs[i].transform.parent = Obj.transform;
        }

        for (int i = 0; i < NpcCount; i++)
        {
            CollectData.NpcPos[i].transform.parent = Obj.transform;
        }

        // A child named exactly "Player" is required here, since Player is only assigned in that
        // branch.
        CollectData.Player.transform.parent = Obj.transform;

        CollectData.StepData = StepData;
	}
}
