/// <summary>
/// Global enums, delegate types and button listener interfaces shared across the game: game and
/// scene states, combat, weapon and AI property keys, raycast layer masks, mission targets and
/// sound ids. Many enums number their members implicitly from zero, so reordering or inserting
/// members changes their values. Some set explicit values to reserve -1 for "none" or to form bit
/// masks.
/// </summary>
public enum E_DisconnectStatus
{
    /// <summary>
    /// Unknown is explicitly zero, so a default or unassigned status reads as Unknown.
    /// </summary>
    Unknown=0,

    Requested,

    RoundEnd,

    TimeOut,

    Crash,

    LostFocus,
}


public enum E_GameType
{
    Tutorial,

    SaleScreen,
    
    Multiplayer
}

/// <summary>
/// 管理当前状态的枚举
/// </summary>
public enum E_GameState
{
    /// <summary>
    /// 游戏开始，主菜单
    /// </summary>
    MainMenu=0,

    /// <summary>
    /// 游戏菜单
    /// </summary>
    IngameMenu,

    /// <summary>
    /// 游戏中
    /// </summary>
    Game,
    
    /// <summary>
    /// 游戏录制
    /// </summary>
    SaleScreen,

    Tutorial,

    /// <summary>
    /// 游戏商店
    /// </summary>
    Shop
}

public enum E_KnockdownState
{
    /// <summary>
    /// None is -1, so Down starts at 0 and Fatality is 3; a zeroed field therefore means Down, not
    /// None.
    /// </summary>
    None=-1,
    Down,
    Loop,
    Up,

    Fatality
}

public enum E_MoveModeType{
	GAIN,//成就
	BUY,//购买
	Game,//游戏内
}

/// <summary>
/// Ray casting 用到的层的枚举 筛选需要碰撞检测的物体
/// </summary>
public enum E_LayerType
{
    None = -1,

    /// <summary>
    /// Each value is a single bit (Hud is 1&lt;&lt;8 = 256), so several layers can be combined with
    /// | into one mask and tested with &amp;.
    /// </summary>
    Hud=1<<8,

    Player=1<<9,

    Enemy=1<<10,

    CollisonMove=1<<13,

    CollisionDecal=1<<14,

    PhysicDefault =1<<28,
    
    PhysicMetal= 1<<29,
    
    PhysicWood = 1<<30,
    
    /// <summary>
    /// 1&lt;&lt;31 is the sign bit of the int behind this enum, so PhysicBody is negative
    /// (int.MinValue) when cast to int.
    /// </summary>
    PhysicBody= 1<<31,
}

public delegate void OnPurcasePackageSuccess(string skuId);
public delegate void OnFullSCreenExitClosedListener();

/// <summary>
/// 点击按钮的监听事件
/// </summary>
public interface OnButtonClickListener{
    /// <summary>
    /// 按键按下之后的回调方法
    /// </summary>
    /// <param name="buttonId">按钮Id</param>
    void OnButtonClick(int buttonId);
}

/// <summary>
/// 按下和抬起所需要的监听
/// </summary>
public interface OnButtonPressListener
{

    /// <summary>
    /// 按键按下之后的回调方法
    /// </summary>
    /// <param name="buttonId">按钮Id</param>
    void OnButtonPressDown(int buttonId);

    /// <summary>
    /// 按键抬起之后的回调方法
    /// </summary>
    /// <param name="buttonId">按钮Id</param>
    void OnButtonPressUp(int buttonId);
}

public enum E_LookType
{
    None=0,

    TrackTarget,
}

public enum E_MeleeType
{
    First=0,
    Second,
    Third,
    Fourth,
}

public enum E_MotionType
{
    None=0,

    Walk,

    Run,

    Boxing,

    RunSp,
}

public enum E_MoveObjType
{
    ZaWu23=0,
    YingLiao_001,
    Book_005,
}

public enum E_MoveType
{
    Forward=0,

    Backward,
}


public enum E_PlayerProperty
{
    Attack = 0,

    Shot,
    
    Energy,
    
    Charm
}

public enum E_PropKey
{
	Start=0,

	/// <summary>
	/// Idling repeats Start's value 0, so the two compare equal and Count ends at 19, the number of
	/// distinct keys; an array of length Count has one slot per key.
	/// </summary>
	Idling=0,

	AtTargetPos,

	TargetNode,

	Patrol,

	DoSpawnAction,

	Jump,

	Event,

	Run,

	SlingAI,

	KillTarget,

	WeaponChange,

	SeeEnemy,

	InDodge,

	InDefense,

	PlayAnim,

	LookingAtTarget,

	AheadOfEnemy,

	EnemyLookingAtMe,
    
    Kiss,

	Count,
}

/// <summary>
/// Levels are spaced by 100, so casting to int gives 0, 100, 200 or 300 rather than an index 0 to
/// 3, while numeric order still follows quality order.
/// </summary>
public enum Quality
{
	/// <summary>
	/// 最差
	/// </summary>
	Worst = 0,
	/// <summary>
	/// 低
	/// </summary>
	Low = 100,
	/// <summary>
	/// 中
	/// </summary>
	Medium = 200,
	/// <summary>
	/// 高
	/// </summary>
	High = 300
}
public enum E_PropType
{
	Invalid=-1,

	Bool=0,

	Int,

	Float,

	Vector,

	Agent,

	Event,
}

public enum E_QuertyType
{
    ExitCar,
    ExitChemistry,
    ExitBiology,
    ExitEnglish,
    PassClass,
    PassMission,
    Revival,
    Rate,
    Drink,
    ExitMission,
    ExitBasketball,
    BuyCollect,
}

public enum E_RocketButtonType
{
    LEFT,
    RIGHT,
    SPEED
}


public enum E_RotationType 
{
	None = 0,
	Left,
	Right 
}

public enum E_SceneType
{
    MENU = 0,
    SCHOOL = 1,
    GROUND=2,
    CLUB=3,
    CLASSROOM=4,
    DORM=5,

    LOADING=6
}

public enum E_SensorType
{
	Positions = 0,
	EyesPlayer,
	EyesAi,
	GenPos,

	/// <summary>
	/// Count follows the four sensors, so it equals 4.
	/// </summary>
	Count
}

public enum E_SpawnType
{
    Point=0,
    Road=1,
    
}

public enum E_State
{
	Waiting,
	Firing,
	Advance,
	End
}

public enum E_StepType
{
    MISSION=0,
    TALK
}


public enum E_StolenObjType{
    Book,
    
}

public enum E_StrafeDirection{
    Left,
    Right
}


public enum E_SumoType
{
	Good=0,
	Bad,
	Dead,
	Collision,
}

public enum E_TargetType
{
    Time = 0,                   //通过时间
    NoFind,                     //不能被找到
	MoveHit,                    //移动打中
	BasketRatio,                //投篮命中比例
	SlingRatio,                 //弹弓打中比例
	SlingWrong,                 //弹弓打错比例
	RunNoStop,                  //不被打中
	AttackPlayerHp,             //攻击玩家扣血
	AttackSlingNum,             //攻击弹弓打中次数
	AttackNoBat,                //攻击不能用球棒
	AttackSlingRatio,           //攻击弹弓命中率
	AttackDodogeNum,            //闪避次数
    AttackNoTakeDownOther,       //攻击不击倒其他 
	ProtectTargetHp,             //保护人物不扣血
}

public enum E_TaskType
{
    Main,
    Side,
    TransSinglePost,
    Order
}

public enum E_Team
{
    None=0,
    Good,
    Bad,

    Last,
}


public enum E_TutorialStep
{
    ShowTalk=0,
    ShowClassroomPoint,
    ShowClassroom,
    ShowDormPoint,
    ShowDorm,
    ShowHp,
    ShowCrim
}

public enum E_WeaponAction 
{
	Switch = 0,

	Fire,

	Reload
}

public enum E_WeaponState
{
	NotInHands = 0,

	Ready,

	Attacking,

	Reloading,

	Empty,

	Busy,
}

public enum E_WeaponType
{
	Boxing = 0,

	Sling,

	Bat,

	ThrowPlayer,

	ThrowAI,

    /// <summary>
    /// Max is 5, just after the five weapon kinds, and None comes after it with 6, so a loop from 0
    /// below Max covers only the five kinds.
    /// </summary>
    Max,

    None
}

public enum E_ProjectileType
{
    /// <summary>
    /// Here None is 0 and Boxing is 1, while E_WeaponType has Boxing at 0, so casting a value
    /// between the two enums does not map matching kinds.
    /// </summary>
    None = 0,

    Boxing,

    Sling,

    ThrowAI,

    ThrowPlayerPick,
}

/// <summary>
/// audio名称的枚举 与AudioManager.cs配置数组中的顺序保持一致
/// </summary>
public enum SoundIds  
{
    /// <summary>
    /// The 36 ids run from 0 to 35; adding or removing one in the middle shifts every later id.
    /// </summary>
    Button_click=0,
    
    Run,
    Walk, 
    Jump,
    Fall,

    Attack_lightBox,
    Attack_heavyBox,
    Broken_defence,
    
    Warning, 
    Dodge,
    
    Attack_bat,
    Attack_slingshotPrepare,
    Attack_slingshotShoot,
    
    Kiss,
    Gift_acceptLight,
    Gift_acceptHeavy,
    
    Door,
    Talk_outside,
    Talk_inside,
    Laugh_woman,

    VendMachine,
    Buy_succeed,
    Challenge_succeed,
    Challenge_failed,
    Mission_complete, 
    Mission_failed,
    
    Scream_woman,

    BgmGame,
    BgmChase,
    Hit_man,
    Hit_woman,
    
    Hi_man,
    Hi_woman,
    Scream_man,
    Hey,
    Laugh_man   
    
}
public enum RETURN_TYPES {
    INVALID = -1,
    FALSE_RETURN = 0,
    TRUE_RETURN = 1,
}
