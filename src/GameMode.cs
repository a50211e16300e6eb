/*
 * GameMode holds a mode enum and a level count. Each subclass fixes that enum through its
 * constructor, and most add a typed Data reference to the matching data component.
 */
using UnityEngine;


// 游戏模式分类，同一类玩法的示例
public class GameMode
{
    public E_GameMode Type;
    // 本轮玩法的内容数量
    public int LevelNum;

    /// <summary>
    /// Only subclass constructors pass the type. Nothing here sets LevelNum, so it stays 0 until
    /// assigned.
    /// </summary>
    public GameMode(E_GameMode type)
    {
        Type = type;
    }
}

public class GameModeAttack : GameMode
{
    public AttackData Data;
    public GameModeAttack()
        : base(E_GameMode.Attack)
    {

    }
}

public class GameModeBasketball : GameMode
{
    public BasketballData Data;
    public GameModeBasketball()
        : base(E_GameMode.Basketball)
    {

    }
}

/// <summary>
/// Biology, Chemistry and Tutorial use NpcData, which derives from MonoBehaviour, not ModeData, so
/// it has NpcPos but no Player, steps or targets.
/// </summary>
public class GameModeBiology : GameMode
{
    public NpcData Data;
    public GameModeBiology()
        : base(E_GameMode.Biology)
    {

    }
}


public class GameModeChemistry : GameMode
{
    public NpcData Data;
    public GameModeChemistry()
        : base(E_GameMode.Chemistry)
    {

    }
}

public class GameModeCollect : GameMode
{
    public CollectData Data;
    public GameModeCollect()
        : base(E_GameMode.Collect)
    {

    }
}


/// <summary>
/// English, Game and Normal carry only the mode type and level count, with no data reference.
/// </summary>
public class GameModeEnglish : GameMode
{
    public GameModeEnglish()
        : base(E_GameMode.English)
    {

    }
}

public class GameModeFightClub : GameMode
{
	public FightClubData Data;
	public GameModeFightClub()
		: base(E_GameMode.FightClub)
    {

    }
}

public class GameModeGame : GameMode
{
    public GameModeGame()
        : base(E_GameMode.Game)
    {

    }
}

public class GameModeMove : GameMode
{
    public MoveData Data;
    public GameModeMove()
        : base(E_GameMode.Move)
    {

    }
}

public class GameModeNormal : GameMode
{
    public GameModeNormal()
        : base(E_GameMode.Normal)
    {

    }
}

public class GameModeRun : GameMode
{
    public RunData Data;
    public GameModeRun()
        : base(E_GameMode.Run)
    {

    }
}


public class GameModeSling : GameMode
{
    public SlingData Data;
    public GameModeSling()
        : base(E_GameMode.Sling)
    {

    }
}

public class GameModeStolen : GameMode
{
    public StolenData Data;
    public GameModeStolen()
        : base(E_GameMode.Stolen)
    {

    }
}

public class GameModeTalk : GameMode
{
    public TalkData Data;
    public GameModeTalk()
        : base(E_GameMode.Talk)
    {

    }
}

public class GameModeTutorial : GameMode
{
    public NpcData Data;
    public GameModeTutorial()
        : base(E_GameMode.Tutorial)
    {

    }
}
