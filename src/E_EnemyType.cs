/// <summary>
/// Values index the per-type tables: AgentHuman's hpBarHeight, the AI ability table (type * 20 +
/// level) and, 0 to 12, the weights of MapAIGenerateDataList. GlobeData.TalkEnemyId names
/// types by value (Wiky 0, Laura 3, Bally 4, Stephen 6, the counselor 8, Tony 9, Nucky 10).
/// Random spawns pick from the first ten, the four groups' boys and girls plus Teacher and Police.
/// None, the player's, comes last; the tables hold a row for it too.
/// </summary>
public enum E_EnemyType
{
    SmartBoy=0,

    SmartGirl,

    RichBoy,

    RichGirl,

    BullyBoy,

    BullyGirl,

    SportBoy,

    SportGirl,

    Teacher,

    Police,

    RichBoss,

    BullyBoss,

    SportBoss,

    None,
}
