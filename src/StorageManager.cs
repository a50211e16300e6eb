/*
 * Loads static game tables from XML text assets under Resources/Data once, in the constructor, and
 * answers lookups against them. Shop inventory ids form one numeric range split by GlobeData start
 * numbers: weapons below GlovesStartNum, then gloves up to HatStartNum, hats up to SlingStartNum,
 * and slingshots from there on. Every GetInventory method repeats that split to pick a table. Talk
 * lines are read as plain text and paired by index with GlobeData's talk arrays. The remaining
 * methods pass straight through to the item, mission reward, AI ability and level tables.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using UnityEngine;

public class StorageManager {
    private MapAIGenerateDataList MapAIGenerateDataList;
    private GlovesDataList GlovesDataList;
    private WeaponDataList WeaponDataList;
    private HatDataList HatDataList;
    private SlingshotDataList SlingshotDataList;
    private ItemDataList ItemDataList;
    private TaskRewardDataList TaskRewardDataList;
    private AiAbilityDataList AiAbilityDataList;
    private LevelDataList LevelDataList;

    private string[] TalkArry;

    /// <summary>
    /// Reused by every load step in LoadData; each stream is closed after its table is read, and
    /// neither field is used after construction.
    /// </summary>
    private System.IO.MemoryStream ms;
    private System.Xml.Serialization.XmlSerializer xs;

    /// <summary>
    /// Reused by GetTalkText, which clears it at the start of each call and copies it out, so
    /// earlier results are unaffected.
    /// </summary>
    private List<TalkText> list = new List<TalkText>();

    //---------------------------
    public StorageManager() {
        // All loading happens here, so a missing asset or XML that does not match its class throws
        // from the constructor.
        LoadData();
    }

    //---------------------------
    private void LoadData() {
        // load MapAIGenerateDataList
        TextAsset textData = Resources.Load("Data/MapAIGenerateDataList") as TextAsset;
        // The stream wraps the asset's bytes read-only; Resources.Load returns null for a missing
        // asset, so textData.bytes would throw.
        ms = new System.IO.MemoryStream(textData.bytes, false);
        xs = new XmlSerializer(typeof(MapAIGenerateDataList));
        MapAIGenerateDataList = xs.Deserialize(ms) as MapAIGenerateDataList;
        ms.Close();

        // load GlovesDataList
        textData = Resources.Load("Data/GlovesDataList") as TextAsset;
        ms = new System.IO.MemoryStream(textData.bytes, false);
        xs = new XmlSerializer(typeof(GlovesDataList));
        GlovesDataList = xs.Deserialize(ms) as GlovesDataList;
        ms.Close();
        // load WeaponDataList
        textData = Resources.Load("Data/WeaponDataList") as TextAsset;
        ms = new System.IO.MemoryStream(textData.bytes, false);
        xs = new XmlSerializer(typeof(WeaponDataList));
        WeaponDataList = xs.Deserialize(ms) as WeaponDataList;
        ms.Close();
        // load SlingshotDataList
        textData = Resources.Load("Data/SlingshotDataList") as TextAsset;
        ms = new System.IO.MemoryStream(textData.bytes, false);
        xs = new XmlSerializer(typeof(SlingshotDataList));
        SlingshotDataList = xs.Deserialize(ms) as SlingshotDataList;
        ms.Close();
        // load HatDataList
        textData = Resources.Load("Data/HatDataList") as TextAsset;
        ms = new System.IO.MemoryStream(textData.bytes, false);
        xs = new XmlSerializer(typeof(HatDataList));
        HatDataList = xs.Deserialize(ms) as HatDataList;
        ms.Close();

        // load ItemDataList
        textData = Resources.Load("Data/ItemDataList") as TextAsset;
        ms = new System.IO.MemoryStream(textData.bytes, false);
        xs = new XmlSerializer(typeof(ItemDataList));
        ItemDataList = xs.Deserialize(ms) as ItemDataList;
        ms.Close();


        // load TaskRewardDataList
        textData = Resources.Load("Data/TaskRewardDataList") as TextAsset;
        ms = new System.IO.MemoryStream(textData.bytes, false);
        xs = new XmlSerializer(typeof(TaskRewardDataList));
        TaskRewardDataList = xs.Deserialize(ms) as TaskRewardDataList;
        ms.Close();



        // load AiAbilityDataList
        textData = Resources.Load("Data/AiAbilityDataList") as TextAsset;
        ms = new System.IO.MemoryStream(textData.bytes, false);
        xs = new XmlSerializer(typeof(AiAbilityDataList));
        AiAbilityDataList = xs.Deserialize(ms) as AiAbilityDataList;
        ms.Close();


        // load LevelDataList
        textData = Resources.Load("Data/LevelDataList") as TextAsset;
        ms = new System.IO.MemoryStream(textData.bytes, false);
        xs = new XmlSerializer(typeof(LevelDataList));
        LevelDataList = xs.Deserialize(ms) as LevelDataList;
        ms.Close();




        // Line i of TalkData belongs to GlobeData.TalkGroup[i] and the other talk arrays at i, so
        // those arrays need at least as many entries as the file has lines; a trailing newline
        // adds an empty last line that takes part too.
        TalkArry = (Resources.Load("Data/TalkData") as TextAsset).text.Split('\n');


    }

    /******************************对话****************************/
    public TalkText[] GetTalkText(int group) {
        // Scans every line and keeps, in file order, those whose group matches; no match returns
        // an empty array.
        list.Clear();
        for (int i = 0; i < TalkArry.Length; i++) {
            if (group == GlobeData.TalkGroup[i]) {

                TalkText talkText = new TalkText();

                talkText.Text = TalkArry[i];
                talkText.NpcId = GlobeData.TalkNpcID[i];

                list.Add(talkText);

            }
        }

        return list.ToArray();
    }

    public E_EnemyType GetTalkType(int id) {
        // Uses the first line of the group whose speaker id is not 1, reading TalkEnemyId at that
        // id minus one, so id 3 reads TalkEnemyId[2]; a group with no such line gives SmartBoy.
        for (int i = 0; i < TalkArry.Length; i++) {
            if (id == GlobeData.TalkGroup[i] && GlobeData.TalkNpcID[i] != 1) {
                
                return (E_EnemyType)GlobeData.TalkEnemyId[GlobeData.TalkNpcID[i] - 1];
            }

        }

        return E_EnemyType.SmartBoy;
    }




    /***************************商店***************************/

    public ECurrencyType GetInventoryType(int id) {
        int type = 0;
        // With GlovesStartNum at 10 and HatStartNum at 20, id 4 is a weapon, id 10 the first
        // gloves and id 19 the last gloves.
        if (id < GlobeData.GlovesStartNum) {
            // Each table gets the shared id as is, not an offset within its category.
            type = WeaponDataList.GetPriceType(id);
        }
        else if (id < GlobeData.HatStartNum) {
            type = GlovesDataList.GetPriceType(id);
        }
        else if (id < GlobeData.SlingStartNum) {
            type = HatDataList.GetPriceType(id);
        }
        else {
            type = SlingshotDataList.GetPriceType(id);
        }

        // Table values map 0 to HARD, 1 to SOFT and any other value to COLLECT.
        if (type == 0) {
            return ECurrencyType.HARD;
        }
        else if (type == 1) {
            return ECurrencyType.SOFT;
        }
        else {
            return ECurrencyType.COLLECT;
        }


    }

    public int GetInventoryPrice(int id) {
        int price = 0;
        if (id < GlobeData.GlovesStartNum) {
            price = WeaponDataList.GetPrice(id);
        }
        else if (id < GlobeData.HatStartNum) {
            price = GlovesDataList.GetPrice(id);
        }
        else if (id < GlobeData.SlingStartNum) {
            price = HatDataList.GetPrice(id);
        }
        else {
            price = SlingshotDataList.GetPrice(id);
        }

        return price;

    }

    /// <summary>
    /// Names and descriptions use the same split; any id at or above SlingStartNum goes to the
    /// slingshot table.
    /// </summary>
    public string GetInventoryName(int id) {

        if (id < GlobeData.GlovesStartNum) {
            return WeaponDataList.GetName(id);
        }
        else if (id < GlobeData.HatStartNum) {
            return GlovesDataList.GetName(id);
        }
        else if (id < GlobeData.SlingStartNum) {
            return HatDataList.GetName(id);
        }
        else {
            return SlingshotDataList.GetName(id);
        }


    }

    public string GetInventoryDes(int id) {

        if (id < GlobeData.GlovesStartNum) {
            return WeaponDataList.GetDes(id);
        }
        else if (id < GlobeData.HatStartNum) {
            return GlovesDataList.GetDes(id);
        }
        else if (id < GlobeData.SlingStartNum) {
            return HatDataList.GetDes(id);
        }
        else {
            return SlingshotDataList.GetDes(id);
        }


    }

    public int GetInventoryNextPro(int id, int type) {
        int pro = 0;
        // WeaponLevel is indexed by the shared id across all four categories, so it must cover
        // every inventory id; adding 1 asks for the stats after the next upgrade.
        int level = AppManager.Instance.StoreManager.gameData.WeaponLevel[id] + 1;


        if (id < GlobeData.GlovesStartNum) {
            pro = WeaponDataList.GetPro(id, type, level);
        }
        else if (id < GlobeData.HatStartNum) {
            pro = GlovesDataList.GetPro(id, type, level);
        }
        else if (id < GlobeData.SlingStartNum) {
            // 帽子无属性
        }
        else {
            pro = SlingshotDataList.GetPro(id, type, level);
        }

        // Hats leave pro at 0 for every type and level.
        return pro;
    }

    public int GetInventoryPro(int id, int type) {
        int pro = 0;
        // Same lookup as GetInventoryNextPro but at the stored level, giving the current stats.
        int level = AppManager.Instance.StoreManager.gameData.WeaponLevel[id];


        if (id < GlobeData.GlovesStartNum) {
            pro = WeaponDataList.GetPro(id, type, level);
        }
        else if (id < GlobeData.HatStartNum) {
            pro = GlovesDataList.GetPro(id, type, level);
        }
        else if (id < GlobeData.SlingStartNum) {
            // 帽子无属性
        }
        else {
            pro = SlingshotDataList.GetPro(id, type, level);
        }

        return pro;
    }


    /// <summary>
    /// Here the level is passed in rather than read from saved data, and hats do have an upgrade
    /// price.
    /// </summary>
    public int GetInventoryUpgradePrice(int id, int level) {
        int price = 0;
        if (id < GlobeData.GlovesStartNum) {
            price = WeaponDataList.GetUpgradePrice(id, level);
        }
        else if (id < GlobeData.HatStartNum) {
            price = GlovesDataList.GetUpgradePrice(id, level);
        }
        else if (id < GlobeData.SlingStartNum) {
            price = HatDataList.GetUpgradePrice(id, level);
        }
        else {
            price = SlingshotDataList.GetUpgradePrice(id, level);
        }

        return price;

    }


    /// <summary>
    /// The upgrade type is returned raw, without the currency mapping GetInventoryType applies.
    /// </summary>
    public int GetInventoryUpgradeType(int id, int level)
    {
        int type = 0;
        if (id < GlobeData.GlovesStartNum)
        {
            type = WeaponDataList.GetUpgradeType(id, level);
        }
        else if (id < GlobeData.HatStartNum) 
        {
            type = GlovesDataList.GetUpgradeType(id, level);
        }
        else if (id < GlobeData.SlingStartNum)
        {
            type = HatDataList.GetUpgradeType(id, level);
        }
        else 
        {
            type = SlingshotDataList.GetUpgradeType(id, level);
        }

        return type;
    }


    public int GetInventoryUpgardeMaxLevel(int id) {
        int max = 0;
        if (id < GlobeData.GlovesStartNum) {
            max = WeaponDataList.GetUpgradeMax(id);
        }
        else if (id < GlobeData.HatStartNum) {
            max = GlovesDataList.GetUpgradeMax(id);
        }
        else if (id < GlobeData.SlingStartNum) {
            max = HatDataList.GetUpgradeMax(id);
        }
        else {
            max = SlingshotDataList.GetUpgradeMax(id);
        }

        return max;
    }



    /***************************商品***************************/

    public string GetVMName(int id) {
        return ItemDataList.getName(id);
    }

    public string GetVMDes(int id) {
        return ItemDataList.getDes(id);
    }

    public int GetVMType(int id) {
        return ItemDataList.getPriceType(id);
    }

    public int GetVMPrice(int id) {
        return ItemDataList.getPrice(id);
    }

    public int GetVMLike(int id, E_EnemyType type) {
        // The id is shifted by 2 before the like columns are read, unlike the other item getters,
        // which use it as given.
        id += 2;
        // Each boy, girl and boss group reads one column, teachers and police read the security
        // column, and any other type gets 0.
        switch (type) {
            case E_EnemyType.SmartBoy:
            case E_EnemyType.SmartGirl:
                return ItemDataList.getNerd(id);
            case E_EnemyType.RichBoy:
            case E_EnemyType.RichGirl:
            case E_EnemyType.RichBoss:
                return ItemDataList.getPreppy(id);
            case E_EnemyType.BullyBoy:
            case E_EnemyType.BullyGirl:
            case E_EnemyType.BullyBoss:
                return ItemDataList.getBully(id);
            case E_EnemyType.SportBoy:
            case E_EnemyType.SportGirl:
            case E_EnemyType.SportBoss:
                return ItemDataList.getJock(id);
            case E_EnemyType.Teacher:
            case E_EnemyType.Police:
                return ItemDataList.getSecurity(id);
            default:
                return 0;
        }

    }


    /***************************任务***************************/

    public int GetMissionAiLevel(int id) {
        // The mission and AI getters pass their arguments unchanged to one table each.
        return TaskRewardDataList.getAiLevel(id);
    }

    public string GetMissionName(int id) {
        return TaskRewardDataList.getName(id);
    }

    public int GetMissionFirstExp(int id) {
        return TaskRewardDataList.getFirstExp(id);
    }

    public int GetMissionRepeatExp(int id) {
        return TaskRewardDataList.getRepeatExp(id);
    }

    public int GetMissionFirstCoin(int id) {
        return TaskRewardDataList.getFirstCoin(id);
    }

    public int GetMissionRepeatCoin(int id) {
        return TaskRewardDataList.getRepeatCoin(id);
    }

    public int GetMissionRepuType0(int id) {
        return TaskRewardDataList.getRepuType0(id);
    }

    public int GetMissionFirstRepu0(int id) {
        return TaskRewardDataList.getFirstRepu0(id);
    }

    public int GetMissionRepeatRepu0(int id) {
        return TaskRewardDataList.getRepeatRepu0(id);
    }

    public int GetMissionRepuType1(int id) {
        return TaskRewardDataList.getRepuType1(id);
    }

    public int GetMissionFirstRepu1(int id) {
        return TaskRewardDataList.getFirstRepu1(id);
    }

    public int GetMissionRepeatRepu1(int id) {
        return TaskRewardDataList.getRepeatRepu1(id);
    }

    /***************************AI角色属性***************************/

    public int GetAiHealth(int level, E_EnemyType type) {
        return AiAbilityDataList.getAiHealth(level, type);
    }

    public int GetAiDamage(int level, E_EnemyType type) {
        return AiAbilityDataList.getAiDamage(level, type);
    }

    public int GetAiTime(int level, E_EnemyType type) {
        return AiAbilityDataList.getAiAttackTime(level, type);
    }

    /***************************玩家角色属性***************************/

    public int GetPlayerHp(int level) {


        return LevelDataList.getPlayerHp(level);
    }

    public int GetPlayerLevel(int expNum) {

        // The table's answer is shifted by one, so a 0 from getPlayerLevel is reported as level 1.
        return LevelDataList.getPlayerLevel(expNum)+1;
    }

    public int GetPlayerProperty(int level, E_PlayerProperty type) {

        return LevelDataList.getPlayerProperty(level, type);
    }

    public int GetPlayerNowLevelExp(int level)
    {

        return LevelDataList.getPlayerLevelExp(level);
    }


}


/// <summary>
/// One dialogue line, with the speaker id taken from GlobeData.TalkNpcID at the same index.
/// </summary>
public class TalkText {
    public int NpcId;
    public string Text;
}
