using UnityEngine;

/// <summary>
/// Holds the current mission state. The constructor only marks no main, side or class mission, so
/// GoalFlag, CollectRandom and CollectFlag stay null until callers assign them.
/// </summary>
public class ModeManager
{

    public bool Restart;

    public Vector3 NpcPos;
    public Quaternion NpcRot;
    public int SceneId;



    public bool[] GoalFlag;
	/*
	 * desk
	 * 
	 * key
	 * 
	 * clothes
	 * 
	 * book 
	 * hat
	 * 
	 * check
	 * enter
	 * 
	 * kiss
	 * runaway
	 * 
	 * changeLevel
	 * stolen
	 * 
	 * */


    //--------------------------------
    public int LevelNum;
    public E_GameMode ModeType;




    public int MainNum;
    public int SideNum;
    public int ClassNum;
    public int MissionNum;

    public int StepId;      //任务步骤

    public float MissionTime;

    public int[] CollectRandom;
    public bool[] CollectFlag;    //物品收集标记
    public int CollectNum;        //物品收集数量


    public int MoveNum;					//已完成的次数
    public int MoveRandom;				//随机角色
    public int MoveSceneId;
    public int MoveEnmeyNum;		//最大角色数量

    public int StolenNum;        //顺手牵羊任务数量
    public bool StolenNoHurt;    //顺手牵羊任务不能受伤


    public int RunNum;				//任务执行次数

    public bool RunNoStop;    //逃跑途中 不能停顿
    public bool RunFail;      //逃跑失败

    public bool GameIsOver; //游戏结束

    public bool ClassDone;
    public bool ClassPasue;

    public bool ClassFirstFail; //初次上课 迟到了

    public int SlingNum;  // 操场中 当前的弹弓数量

    public bool IsProtect;
    public bool ProtectStop; //排队打饭时 停止移动
    public bool IsChangeScene;//进市场界面
    public int AttackDodgeNum;     //躲闪次数
    public bool AttackNoBat; 	 //不能使用蝙蝠
    public int AttackNum;        //躲闪任务次数
    public int AttackSlingAllNum; //发射弹弓总数
    public int AttackSlingTargetNum; //成功打中人数
    public bool AttackShowInfo;  //弹弓任务训练模式
    public int AttackLevel;      //弹弓任务――级别
    public float BasketRatio;    //篮球任务进度比
    public float SlingRatio;    //弹弓任务进度比

    public int SlingWrongNum; //射击错误次数
    public int SlingShotAllNum; //射击次数


    public bool RunStop; //不能移动

    public bool ShowAttack;

    public int compeleteNum; // 用来在新手训练中判断是否完成全部练习

    public int GameScore; //玩游戏 分数

    //-------------------------------
    //c#构造函数
    public ModeManager()
    {
        // -1 is "no mission of this kind", as GetTargtNum and the mission screens read it.
        MainNum = SideNum = ClassNum = -1;
    }

    //---------------------

    public bool ShouldShowBlack() {
        // These modes return false whatever SideNum is.
        if (ModeType == E_GameMode.Stolen || ModeType == E_GameMode.Chemistry || ModeType == E_GameMode.Biology ||
                ModeType == E_GameMode.English || ModeType == E_GameMode.Basketball) {
            return false;
        }

        // This is checked in every mode not listed above, so side mission 10 returns false in any
        // of them.
        if (SideNum == 10) {
            return false;
        }

        return true;
    }



}
