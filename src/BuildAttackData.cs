/*
 * Run creates a new data object named dataName with an AttackData component and copies this
 * builder's settings onto it. It then sorts this object's children by name. The child named
 * "Player" becomes the player marker. Names starting with "N" become NPC markers, indexed by their
 * digits. Every other child is read as an enemy spawn point whose whole name is its integer slot.
 * Enemies are copied only for the four kill/hold attack types and ProtectTarget. The new objects
 * are plain GameObjects that keep only the pose of their source child, plus copied enemy settings.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

/// <summary>
/// 攻击数据,锅的部分
/// </summary>
public class BuildAttackData : BuildDataBase
{
    public E_AttackDataType AttackType;
    public int[] GroupId;
    public int TargetNum;
    public override void Run()
    {
        // Each Run creates a new root, so triggering the build twice leaves two separate data
        // objects in the scene.
        GameObject DataObj = new GameObject();
        DataObj.name = dataName;
        AttackData Data = DataObj.AddComponent<AttackData>();
        Data.TaskType = TaskType;
        Data.GroupId = GroupId;
        Data.AttackType = AttackType;
        Data.TargetNum = TargetNum;
        int count = transform.childCount;
        Data.StepData = StepData;
        // A child counts as an NPC whenever its name begins with an uppercase N, and this count
        // sizes NpcPos.
        int npcnum = 0;
        for (int i = 0; i < count; i++)
        {
            if (transform.GetChild(i).name.StartsWith("N"))
            {
                npcnum++;
            }
        }
        Data.NpcPos = new GameObject[npcnum];
        for (int i = 0; i < count; i++)
        {

            if (transform.GetChild(i).name == "Player")
            {
                GameObject PlayerObj = new GameObject();
                Data.Player = PlayerObj;
                PlayerObj.name = "Player";
                PlayerObj.transform.position = transform.GetChild(i).position;
                PlayerObj.transform.rotation = transform.GetChild(i).rotation;
                PlayerObj.transform.parent = DataObj.transform;
            }
            else if (transform.GetChild(i).name.StartsWith("N"))
            {
                GameObject NpcObj = new GameObject();
                // Every non-digit is stripped, so "N2" becomes slot 2. NpcPos has one slot per N
                // child, so NPC numbers must run from 0 to npcnum-1. A gap such as N0 and N2
                // overruns the array. A repeated number overwrites a slot and leaves another slot
                // null.
                string conver = Regex.Replace(transform.GetChild(i).name, "[^0-9]+", string.Empty);
                int id = int.Parse(conver);
                Data.NpcPos[id] = NpcObj;
                NpcObj.name = "Npc" + conver;
                NpcObj.transform.position = transform.GetChild(i).position;
                NpcObj.transform.rotation = transform.GetChild(i).rotation;
                NpcObj.transform.parent = DataObj.transform;
            }
        }


        // The ProtectTarget branch below runs the same steps as this one. Any other type leaves
        // the data object with only its Player and NPC markers.
        if (AttackType == E_AttackDataType.Holdback || AttackType == E_AttackDataType.KillAll || AttackType == E_AttackDataType.KillPatrol || AttackType == E_AttackDataType.KillBoss)
        {
            int Id = 0;
            // This size assumes exactly one Player child. For example, 6 children with one Player
            // and 2 NPCs give 3 enemy slots.
            Data.Enmeys = new SpawnPointEnemy[count - 1 - npcnum];
            for (int i = 0; i < count; i++)
            {
                if (transform.GetChild(i).name != "Player" && !transform.GetChild(i).name.StartsWith("N"))
                {
                    GameObject EnDataObj = new GameObject();
                    // Enemy children must be named by a plain integer from 0 to size-1, so a name
                    // like "E1" fails int.Parse.
                    Id = int.Parse(transform.GetChild(i).name);
                    EnDataObj.transform.position = transform.GetChild(i).position;
                    EnDataObj.transform.rotation = transform.GetChild(i).rotation;
                    EnDataObj.transform.parent = DataObj.transform;
                    EnDataObj.name = "Enemy" + Id;
                    // 构造一个DataObj对象
                    SpawnPointEnemy SpawnData = transform.GetChild(i).GetComponent<SpawnPointEnemy>();

                    // Type, initial state and sight values are copied onto a new component on the
                    // built object, not moved from the authoring child.
                    SpawnPointEnemy EnData = EnDataObj.AddComponent<SpawnPointEnemy>();
                    EnData.EnemyType = SpawnData.EnemyType;
                    EnData.InitState = SpawnData.InitState;
                    EnData.InitSightFov = SpawnData.InitSightFov;
                    EnData.InitSightRange = SpawnData.InitSightRange;
                    EnData.PatrolPoints = new List<GameObject>();

                    // Each patrol point gets its own new object under the enemy copy, named
                    // point0, point1 and so on. The built data therefore holds its own point
                    // objects, not the authoring ones.
                    for (int j = 0; j < SpawnData.PatrolPoints.Count; j++)
                    {
                        GameObject PointObj = new GameObject();
                        PointObj.name = "point" + j;
                        PointObj.transform.position = SpawnData.PatrolPoints[j].transform.position;
                        PointObj.transform.rotation = SpawnData.PatrolPoints[j].transform.rotation;
                        PointObj.transform.parent = EnDataObj.transform;

                        EnData.PatrolPoints.Add(PointObj);
                    }

                    Data.Enmeys[Id] = EnData;
                }
            }
        }
        else if (AttackType == E_AttackDataType.ProtectTarget)
        {
            // This builds the same enemy copies, slot rules and patrol points as the branch above.
            int Id = 0;
            Data.Enmeys = new SpawnPointEnemy[count - 1 - npcnum];
            for (int i = 0; i < count; i++)
            {
                if (transform.GetChild(i).name != "Player" && !transform.GetChild(i).name.StartsWith("N"))
                {
                    GameObject EnDataObj = new GameObject();
                    Id = int.Parse(transform.GetChild(i).name);
                    EnDataObj.transform.position = transform.GetChild(i).position;
                    EnDataObj.transform.rotation = transform.GetChild(i).rotation;
                    EnDataObj.transform.parent = DataObj.transform;
                    EnDataObj.name = "Enemy" + Id;
                    // 构造一个DataObj对象
                    SpawnPointEnemy SpawnData = transform.GetChild(i).GetComponent<SpawnPointEnemy>();


                    SpawnPointEnemy EnData = EnDataObj.AddComponent<SpawnPointEnemy>();
                    EnData.EnemyType = SpawnData.EnemyType;
                    EnData.InitState = SpawnData.InitState;
                    EnData.InitSightFov = SpawnData.InitSightFov;
                    EnData.InitSightRange = SpawnData.InitSightRange;
                    EnData.PatrolPoints = new List<GameObject>();
                    for (int j = 0; j < SpawnData.PatrolPoints.Count; j++)
                    {
                        GameObject PointObj = new GameObject();
                        PointObj.name = "point" + j;
                        PointObj.transform.position = SpawnData.PatrolPoints[j].transform.position;
                        PointObj.transform.rotation = SpawnData.PatrolPoints[j].transform.rotation;
                        PointObj.transform.parent = EnDataObj.transform;

                        EnData.PatrolPoints.Add(PointObj);
                    }

                    Data.Enmeys[Id] = EnData;
                }
            }
        }
        else
        {
            // The data object and its Player and NPC markers created above stay in the scene after
            // this return.
            print("No AttackType");
            return;
        }
    }
}
