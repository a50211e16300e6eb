/*
 * Run builds a SlingData object with four fixed target slots. N-named children fill NpcPos by the
 * digits in their name, and the Player child becomes the player marker. Every other child is a
 * target whose whole name is its slot number. Each marker copies its source child's pose and is
 * parented under the new root.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class BuildSlingData : BuildDataBase
{
    public override void Run()
    {
        GameObject Obj = new GameObject();
        Obj.name = dataName;
        SlingData Data = Obj.AddComponent<SlingData>();
        Data.TaskType = TaskType;
        int count = transform.childCount;
        // There are always exactly four target slots. Target names must be 0 to 3, and any missing
        // number leaves its slot null.
        Data.Objs = new GameObject[4];

        int npcnum = 0;
        for (int i = 0; i < count; i++)
        {
            if (transform.GetChild(i).name.StartsWith("N"))
            {
                npcnum++;
            }
        }
        Data.NpcPos = new GameObject[npcnum];
        Data.StepData = StepData;

        for (int i = 0; i < count; i++)
        {

            GameObject TempObj = new GameObject();

            // 各物体分类
            if (transform.GetChild(i).name == "Player")
            {
                Data.Player = TempObj;
                TempObj.name = "Player";
            }
            else if (transform.GetChild(i).name.StartsWith("N"))
            {
                // 正则表达式过滤数字， 比如从N10中取出10
                string conver = Regex.Replace(transform.GetChild(i).name, "[^0-9]+", string.Empty);
                int index = int.Parse(conver);
                Data.NpcPos[index] = TempObj;
                TempObj.name = "Npc" + conver;
            }
            else
            {
                // 作为靶子都放在Objs里面
                int targetIndex = int.Parse(transform.GetChild(i).name);
                Data.Objs[targetIndex] = TempObj;
                TempObj.name = "Obj" + targetIndex;
            }
            TempObj.transform.position = transform.GetChild(i).position;
            TempObj.transform.rotation = transform.GetChild(i).rotation;
            TempObj.transform.parent = Obj.transform;
        }
    }
}
