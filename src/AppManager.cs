/*
 * Holds one lazily created shared AppManager that owns four helper managers and applies game rules
 * to the saved data in StoreManager.gameData, using tables from StorageManager and the current run
 * state in ModeManager. Most spend methods follow one path: read a price, check the balance,
 * deduct, change the data, run the callback, save and log an analytics event; on a shortfall they
 * log a purchase-source event, set the DialogPurchase fields and open the purchase dialog instead.
 * At the end of a run, UpdateData calls UpdateGoal, UpdateMissionInfo, UpdateClassData,
 * GetMissionComReward and ShowEndUI in that order and then saves. UpdateGoal copies the stored
 * completion level into ModeManager.compeleteNum, and GetMissionComReward reads it, so those two
 * must run in that order. Stat, speed and equipment getters combine level tables with the bonus of
 * the equipped hat.
 */
using UnityEngine;
using System;

public class AppManager
{
    /// <summary>
    /// Backing field for the shared object. It is assigned only when the constructor called by
    /// InitInstance returns.
    /// </summary>
    private static AppManager instance;

    // 是否为女生
    public bool isWoman = false;
    // 广告cd
    public float AdsTime=0;
    /// <summary>
    /// Set true by UpdateMissionInfo when a newly cleared main mission grants a weapon the player
    /// did not own. It is reset to false whenever a main mission other than 2 raises the saved main
    /// progress.
    /// </summary>
    public bool LockGift = false;

    /// <summary>
    /// All four managers are created once, in the constructor, and are exposed only through
    /// read-only properties.
    /// </summary>
    private StoreManager m_StoreManager;
    private StorageManager m_StorageManager;
    private CrimeManager m_CrimeManager;
    private ModeManager m_ModeManager;

    //是否显示所获武器
    public int ShowGetWeaponNum = -1;

    //是否显示上锁的武器
    public bool ShowUnLockCollect = false;

    //是否显示升级
    public bool IsShowLevelUp;

    //课奖励
    private int[] ClassRewardData = new int[5] { 2,2,3,4,5};
    /// <summary>
    /// Results of UpdateClassData. The type is 0 to 3 for a stat class or 4 for the experience
    /// reward, and the number is the amount granted. Every call overwrites both, with 0 and 100 as
    /// defaults even when no class was played.
    /// </summary>
    public int ClassRewardType = 0;
    public int ClassRewardNum = 0;

    //玩家受伤的时间
    public float PlayerInjuryOtherTime;

    /// <summary>
    /// Fourteen flags, all false at first. They are allocated after Init runs, so Init must not
    /// touch them.
    /// </summary>
    public bool[] GuideFlag;

    //全局信息的传渡
    public PortalData PortalData
    {
        get { return m_PortalData; }
        set { m_PortalData = value; }
    }
    /// <summary>
    /// Holds whatever was last assigned through PortalData, with no checks.
    /// </summary>
    private PortalData m_PortalData;

    /// <summary>
    /// 获得传递信息类
    /// </summary>
    /// <returns></returns>
    public ModeManager ModeManager
    {
        get
        {
            return m_ModeManager;
        }
    }

    /// <summary>
    /// 本地储存
    /// </summary>
    /// <returns></returns>
    public StorageManager StorageManager
    {
        get
        {
            return m_StorageManager;
        }
    }

    /// <summary>
    /// 存储
    /// </summary>
    /// <returns></returns>
    public StoreManager StoreManager
    {
        get
        {
            return m_StoreManager;
        }
    }


    public CrimeManager CrimeManager
    {
        get
        {
            return m_CrimeManager;
        }
    }


    /// <summary>
    /// State for the end-of-run pipeline. currentCompleteNum is the level earned in the latest
    /// UpdateGoal call and goes into win analytics. The money, exp and reputation fields hold the
    /// reward GetMissionComReward picked, and missionSlot is its table index.
    /// </summary>
    private int currentCompleteNum;
    private int moneyNum;
    private int expNum;
    private int repuNum0;
    private int repuType0;
    private int repuNum1;
    private int repuType1;
    private int missionSlot;
    /// <summary>
    /// Instance decides whether to build an object from this flag alone, and the constructor sets
    /// it. Any direct new AppManager() therefore stops Instance from building one while the
    /// instance field stays unset.
    /// </summary>
    public static bool  hasInit = false;

    /// <summary>
    /// 单例
    /// </summary>
    public static AppManager Instance
    {
        get
        {
            if (!hasInit)
            {
                // Creation happens on first access, not at load time, so the constructor and Init
                // run when game code first reads Instance.
                InitInstance();
            }

            return instance;
        }
    }

    private static void InitInstance()
    {
        instance = new AppManager();
    }

    //是否是第一次安装
    public bool IsFirstTutorial = false;

    public AppManager()
    {
        // hasInit becomes true before the managers exist. A read of Instance made during
        // construction would skip creation and return null, because instance is assigned only
        // after this constructor returns.
        hasInit = true;
        m_StoreManager = new StoreManager();
        m_StorageManager = new StorageManager();
        m_ModeManager = new ModeManager();
        m_CrimeManager = new CrimeManager();
        // Init reads StoreManager, so it must come after the managers are created.
        Init();

        GuideFlag = new bool[14];
    }
    public E_GroupType DeathGroupType;

    // 初始化Manger类
    private void Init()
    {
        //初始化游戏数据
        if (!this.StoreManager.gameData.IsFirst)
        {
            // This block runs when the saved IsFirst flag is false. It raises the daily-display
            // flag, resets player and game data to their defaults, and saves at once so the reset
            // survives a restart.
            GlobeData.isFirstInstallShowDaily = true;
            this.StoreManager.playerBaseData.Init();
            this.StoreManager.gameData.Init();
            this.StoreManager.Save();
        }
        // isWoman is copied from the save once, at construction. Later changes to playerBaseData
        // are not reflected here unless this field is set too.
        isWoman = this.StoreManager.playerBaseData.IsWoman;
        // AdsTime is an absolute moment on the level clock, not a duration. For example, 12
        // seconds into a level with an adsTime of 60 gives 72.
        AdsTime = Time.timeSinceLevelLoad + GlobeData.adsTime;
    }
    // 领取奖励
    public void GetReward(RewardData data)
    {
        // The type selects the target: 0 adds to money, 1 adds to gems, and 2 adds to the vending
        // stock at id. Types 3 and 4 mark a hat or a glove as owned at id plus that category's
        // start in WeaponFlag and ignore num. Any other type changes nothing but still saves.
        if (data.type == 0)
        {
            instance.StoreManager.gameData.moneyNum += data.num;
        }
        else if (data.type == 1)
        {
            instance.StoreManager.gameData.gemNum += data.num;
        }
        else if (data.type == 2)
        {
            instance.StoreManager.gameData.VMNum[data.id] += data.num;
        }
        else if (data.type == 3)
        {
            instance.StoreManager.gameData.WeaponFlag[data.id + GlobeData.HatStartNum] = true;
        }
        else if (data.type == 4)
        {
            instance.StoreManager.gameData.WeaponFlag[data.id + GlobeData.GlovesStartNum] = true;
        }
        instance.StoreManager.Save();
    }
    // 获取内购
    public void GetPurchase(int id, Action callBack)
    {
        // Pack ids below 6 credit money and log the id unchanged. Ids of 6 and above credit gems
        // and log the id minus 6, so id 7 is logged as 1. Both branches read the amount from
        // Platform.coinCount at the raw id.
        if (id < 6)
        {
            Platform.FlurryLogEventMap(FlurryTitle.Charge, FlurryEvent.Cash, id.ToString());
            this.StoreManager.gameData.moneyNum += Platform.coinCount[id];
        }
        else
        {
            Platform.FlurryLogEventMap(FlurryTitle.Charge, FlurryEvent.Gem, (id - 6).ToString());
            this.StoreManager.gameData.gemNum += Platform.coinCount[id];
        }
        this.StoreManager.Save();
        // The callback runs after the save and may be null.
        if (callBack != null)
            callBack();
    }
    //获取免费优惠
    public void GetSale(int id, Action callBack)
    {
        // Each sale id grants a fixed bundle. The ids and amounts are only those written in the
        // cases, and an unmatched id grants nothing.
        switch (id)
        {
            case 0:
                // This bundle equips glove 1 only when gloves were still locked. If gloves were
                // already unlocked, the equipped glove stays as it was.
                this.StoreManager.gameData.WeaponFlag[GlobeData.GlovesStartNum + 1] = true;
                this.StoreManager.gameData.moneyNum += 10000;
                if (this.StoreManager.gameData.LockGloves)
                {
                    this.StoreManager.gameData.LockGloves = false;
                    this.StoreManager.gameData.GlovesNum = 1;
                }
                break;
            case 1:
                // This bundle equips hat 1 unconditionally, replacing whatever hat was worn.
                this.StoreManager.gameData.WeaponFlag[GlobeData.HatStartNum + 1] = true;
                this.StoreManager.gameData.HatNum = 1;
                this.StoreManager.gameData.moneyNum += 10000;
                this.StoreManager.gameData.gemNum += 100;
                break;
            case 2:
                // This bundle grants three weapons and equips all three, even if the player had
                // other ones equipped. The lock flags are cleared only when set.
                this.StoreManager.gameData.WeaponFlag[GlobeData.BatStartNum + 5] = true;
                this.StoreManager.gameData.WeaponFlag[GlobeData.SlingStartNum + 5] = true;
                this.StoreManager.gameData.WeaponFlag[GlobeData.GlovesStartNum + 4] = true;
                if (this.StoreManager.gameData.LockGloves)
                {
                    this.StoreManager.gameData.LockGloves = false;
                }
                this.StoreManager.gameData.GlovesNum = 4;
                if (this.StoreManager.gameData.LockSling)
                {
                    this.StoreManager.gameData.LockSling = false;
                }
                this.StoreManager.gameData.SlingNum = 5;
                if (this.StoreManager.gameData.LockBat)
                {
                    this.StoreManager.gameData.LockBat = false;
                }
                this.StoreManager.gameData.BatNum = 5;
                break;
            case 3:
                // This bundle adds one to vending-machine stock slot 8, plus money and gems.
                this.StoreManager.gameData.VMNum[8]++;
                this.StoreManager.gameData.moneyNum += 3000;
                this.StoreManager.gameData.gemNum += 30;
                break;
        }
        // UpdateSaleData runs for every id, including ids no case matched, and is followed by a
        // save and the optional callback.
        this.StoreManager.gameData.SaleData.UpdateSaleData(id);
        this.StoreManager.Save();
        if (callBack != null)
            callBack();
    }

    //强化库存
    public void UpgradeInventory(int index, Action YesBack, Action NoBack)
    {
        // LvIndex is the level being bought, one above the current one. At level 2, the currency
        // and price looked up are those for level 3.
        int LvIndex = this.StoreManager.gameData.WeaponLevel[index] + 1;
        // 货币类型
        int Type = this.StorageManager.GetInventoryUpgradeType(index, LvIndex);
        string indexName = this.StorageManager.GetInventoryName(index);
        // A type of -1 from the storage lookup means there is no upgrade to buy. In that case
        // nothing changes and no callback runs.
        if (Type != -1)
        {
            int Price = this.StorageManager.GetInventoryUpgradePrice(index, LvIndex);
            // Type 0 pays with money and opens the HARD purchase dialog on a shortfall. Any other
            // type pays with gems and opens the SOFT dialog.
            if (Type == 0)
            {
                if (this.StoreManager.gameData.moneyNum >= Price)
                {
                    this.StoreManager.gameData.moneyNum -= Price;
                    this.StoreManager.gameData.WeaponLevel[index] += 1;
                    // YesBack runs before the save and the log, so it sees the raised level in
                    // memory. Both callbacks are invoked without a null check, so callers must
                    // pass real delegates.
                    YesBack.Invoke();
                    this.StoreManager.Save();
                    Platform.FlurryLogEventMap(FlurryTitle.Store, FlurryEvent.ItemUpgrade, indexName + " " + LvIndex);
                }
                else
                {
                    Platform.FlurryLogEventMap(FlurryTitle.ChargeSoure, FlurryEvent.ItemUpgrade, "show " + indexName + " " + LvIndex);
                    DialogPurchase.FlurryFirst = FlurryEvent.ItemUpgrade;
                    DialogPurchase.FlurrySecond = indexName + " " + LvIndex;
                    // NoBack runs before the purchase dialog opens, so the caller can close or
                    // reset its own view first.
                    NoBack.Invoke();
                    ShellManager.Instance.ShowDialogPurchase(ECurrencyType.HARD, null);
                }
            }
            else
            {
                if (this.StoreManager.gameData.gemNum >= Price)
                {
                    this.StoreManager.gameData.gemNum -= Price;
                    this.StoreManager.gameData.WeaponLevel[index] += 1;
                    YesBack.Invoke();
                    this.StoreManager.Save();
                    Platform.FlurryLogEventMap(FlurryTitle.Store, FlurryEvent.ItemUpgrade, indexName + " " + LvIndex);
                }
                else
                {
                    Platform.FlurryLogEventMap(FlurryTitle.ChargeSoure, FlurryEvent.ItemUpgrade, "show " + indexName + " " + LvIndex);
                    DialogPurchase.FlurryFirst = FlurryEvent.ItemUpgrade;
                    DialogPurchase.FlurrySecond = indexName + " " + LvIndex;
                    NoBack.Invoke();
                    ShellManager.Instance.ShowDialogPurchase(ECurrencyType.SOFT, null);
                }
            }
        }
        else
        {
            Debug.Log("ss");
        }
    }

    //购买自动贩卖机
    public void BuyItem(int index, Action CallBack, DialogVendingMachine dialog)
    {
        // The vending currency comes from the table as an int and is cast to ECurrencyType. The
        // HARD branch spends money and the SOFT branch spends gems.
        ECurrencyType Type = (ECurrencyType)this.StorageManager.GetVMType(index);
        int Price = this.StorageManager.GetVMPrice(index);
        string indexName = this.StorageManager.GetVMName(index);
        if (Type == ECurrencyType.HARD)
        {
            // In Move mode, item 2 is handed out free while ModeManager.MoveNum is 0. The callback
            // runs, but no money is taken, stock is not increased and nothing is saved.
            if (Instance.ModeManager.ModeType == E_GameMode.Move && index == 2 && instance.ModeManager.MoveNum == 0)
            {
                CallBack.Invoke();
            }
            else
            {
                if (this.StoreManager.gameData.moneyNum >= Price)
                {
                    Platform.FlurryLogEventMap(FlurryTitle.Store, FlurryEvent.ItemPurchase, indexName);
                    this.StoreManager.gameData.moneyNum -= Price;
                    this.StoreManager.gameData.VMNum[index] += 1;
                    CallBack.Invoke();
                    this.StoreManager.Save();
                }
                else
                {
                    Platform.FlurryLogEventMap(FlurryTitle.ChargeSoure, FlurryEvent.ItemPurchase, indexName);
                    DialogPurchase.FlurryFirst = FlurryEvent.ItemPurchase;
                    DialogPurchase.FlurrySecond = indexName;
                    // The vending dialog is passed along, so the purchase dialog can refer back to
                    // the screen that opened it.
                    ShellManager.Instance.ShowDialogPurchase(Type, dialog);
                }
            }
        }
        else if (Type == ECurrencyType.SOFT)


        {
            if (this.StoreManager.gameData.gemNum >= Price)
            {
                this.StoreManager.gameData.gemNum -= Price;
                this.StoreManager.gameData.VMNum[index] += 1;
                CallBack.Invoke();
                this.StoreManager.Save();
                Platform.FlurryLogEventMap(FlurryTitle.Store, FlurryEvent.ItemPurchase, indexName);
            }
            else
            {
                Platform.FlurryLogEventMap(FlurryTitle.ChargeSoure, FlurryEvent.ItemPurchase, indexName);
                DialogPurchase.FlurryFirst = FlurryEvent.ItemPurchase;
                DialogPurchase.FlurrySecond = indexName;
                ShellManager.Instance.ShowDialogPurchase(Type, dialog);
            }
        }
        // The drink count on the playing UI is refreshed on every path, including shortfalls and a
        // currency that matches neither branch.
        MonoInstance<UIPlaying>.Instance.SetDrinkNum();
    }

    //购买武器史料收集
    public void BuyCollect(int index, Action CallBack)
    {
        // Every collection entry costs a flat 200 gems, whatever the index.
        ECurrencyType Type = ECurrencyType.SOFT;
        int Price = 200;
        string indexName = this.StorageManager.GetInventoryName(index);
        if (this.StoreManager.gameData.gemNum >= Price)
        {
            this.StoreManager.gameData.gemNum -= Price;
            this.StoreManager.gameData.WeaponFlag[index] = true;
            CallBack.Invoke();
            this.StoreManager.Save();
            Platform.FlurryLogEventMap(FlurryTitle.Store, FlurryEvent.ItemPurchase, indexName);
        }
        else
        {
            // A shortfall is logged as ItemCollection, while a success is logged as ItemPurchase.
            Platform.FlurryLogEventMap(FlurryTitle.ChargeSoure, FlurryEvent.ItemCollection, indexName);
            DialogPurchase.FlurryFirst = FlurryEvent.ItemCollection;
            DialogPurchase.FlurrySecond = indexName;
            ShellManager.Instance.ShowDialogPurchase(Type, null);
        }
    }


    //购买武器
    public void BuyInventory(int index, Action CallBack)
    {
        // Buying sets the ownership flag at index but does not equip the weapon.
        ECurrencyType Type = this.StorageManager.GetInventoryType(index);
        int Price = this.StorageManager.GetInventoryPrice(index);
        string indexName = this.StorageManager.GetInventoryName(index);
        if (Type == ECurrencyType.HARD)
        {
            if (this.StoreManager.gameData.moneyNum >= Price)
            {
                this.StoreManager.gameData.moneyNum -= Price;
                this.StoreManager.gameData.WeaponFlag[index] = true;
                CallBack.Invoke();
                this.StoreManager.Save();
                Platform.FlurryLogEventMap(FlurryTitle.Store, FlurryEvent.ItemPurchase, indexName);
            }
            else
            {
                Platform.FlurryLogEventMap(FlurryTitle.ChargeSoure, FlurryEvent.ItemPurchase, indexName);
                DialogPurchase.FlurryFirst = FlurryEvent.ItemPurchase;
                DialogPurchase.FlurrySecond = indexName;
                ShellManager.Instance.ShowDialogPurchase(Type, null);
            }
        }
        else if (Type == ECurrencyType.SOFT)
        {
            if (this.StoreManager.gameData.gemNum >= Price)
            {
                this.StoreManager.gameData.gemNum -= Price;
                this.StoreManager.gameData.WeaponFlag[index] = true;
                CallBack.Invoke();
                this.StoreManager.Save();
                Platform.FlurryLogEventMap(FlurryTitle.Store, FlurryEvent.ItemPurchase, indexName);

            }
            else
            {
                Platform.FlurryLogEventMap(FlurryTitle.ChargeSoure, FlurryEvent.ItemPurchase, indexName);
                DialogPurchase.FlurryFirst = FlurryEvent.ItemPurchase;
                DialogPurchase.FlurrySecond = indexName;
                ShellManager.Instance.ShowDialogPurchase(Type, null);
            }
        }
        else
        {
            // A weapon priced in neither currency cannot be bought and opens a collection dialog
            // instead. Gloves 3 opens page 0, bat 4 opens page 1, and any other index opens page
            // 2.
            if (index == GlobeData.GlovesStartNum + 3)
            {
                ShellManager.Instance.ShowDialogCollect(0);
            }
            else if (index == GlobeData.BatStartNum + 4)
            {
                ShellManager.Instance.ShowDialogCollect(1);
            }
            else
            {
                ShellManager.Instance.ShowDialogCollect(2);
            }
        }
    }



    //复活玩家
    public void RevivalPlayer(Action CallBack, bool isAds = false)
    {
        // Revival costs 10 gems unless it is granted by an ad.
        int Price = 10;
        if (isAds)
        {
            // The ad path charges nothing. It runs the callback, saves, and logs a View event
            // before the same Store event the paid path logs.
            CallBack.Invoke();
            this.StoreManager.Save();
            Platform.FlurryLogEventMap(FlurryTitle.View, FlurryEvent.ItemRevival, " ");
            if (instance.ModeManager.MainNum != -1)
            {
                // Main missions are logged as 0 followed by MainNum minus 2, so MainNum 3 gives
                // "0-1". Side missions are logged as 1 followed by SideNum unchanged. When neither
                // is set, no Store event is logged.
                int level = instance.ModeManager.MainNum - 2;
                Platform.FlurryLogEventMap(FlurryTitle.Store, FlurryEvent.ItemRevival, "0-" + level);
            }
            else if (instance.ModeManager.SideNum != -1)
            {
                int level = instance.ModeManager.SideNum;
                Platform.FlurryLogEventMap(FlurryTitle.Store, FlurryEvent.ItemRevival, "1-" + level);
            }
        }
        else
        {
            // The callback runs only after the 10 gems are deducted, and the save follows it.
            if (this.StoreManager.gameData.gemNum >= Price)
            {
                this.StoreManager.gameData.gemNum -= Price;
                CallBack.Invoke();
                this.StoreManager.Save();
                if (instance.ModeManager.MainNum != -1)
                {
                    int level = instance.ModeManager.MainNum-2;
                    Platform.FlurryLogEventMap(FlurryTitle.Store, FlurryEvent.ItemRevival, "0-" + level);
                }
                else if (instance.ModeManager.SideNum != -1)
                {
                    int level = instance.ModeManager.SideNum;
                    Platform.FlurryLogEventMap(FlurryTitle.Store, FlurryEvent.ItemRevival, "1-" + level);
                }
            }
            else
            {
                Platform.FlurryLogEventMap(FlurryTitle.ChargeSoure, FlurryEvent.ItemRevival, "show");
                DialogPurchase.FlurryFirst = FlurryEvent.ItemRevival;
                DialogPurchase.FlurrySecond = string.Empty;
                ShellManager.Instance.ShowDialogPurchase(ECurrencyType.SOFT, null);
            }
        }
    }
    // 跳过任务
    public void SkipMission(Action CallBack, bool isAds = false)
    {
        // Skipping a mission costs 10 gems, or nothing when it is granted by an ad.
        int Price = 10;
        if (isAds)
        {
            // The ad path increases AdsSkipNum. It logs the Store and View events only when a main
            // or side mission is active.
            instance.StoreManager.gameData.AdsSkipNum++;
            CallBack.Invoke();
            if (instance.ModeManager.MainNum != -1)
            {
                int level = instance.ModeManager.MainNum - 2;
                Platform.FlurryLogEventMap(FlurryTitle.Store, FlurryEvent.SkipMission, "0-" + level);
                Platform.FlurryLogEventMap(FlurryTitle.View, FlurryEvent.SkipMission, " ");
            }
            else if (instance.ModeManager.SideNum != -1)
            {
                int level = instance.ModeManager.SideNum;
                Platform.FlurryLogEventMap(FlurryTitle.Store, FlurryEvent.SkipMission, "1-" + level);
                Platform.FlurryLogEventMap(FlurryTitle.View, FlurryEvent.SkipMission, " ");
            }
        }
        else
        {
            if (this.StoreManager.gameData.gemNum >= Price)
            {
                this.StoreManager.gameData.gemNum -= Price;
                CallBack.Invoke();
                this.StoreManager.Save();
                if (instance.ModeManager.MainNum != -1)
                {
                    int level = instance.ModeManager.MainNum - 2;
                    Platform.FlurryLogEventMap(FlurryTitle.Store, FlurryEvent.SkipMission, "0-" + level);
                }
                else if (instance.ModeManager.SideNum != -1)
                {
                    int level = instance.ModeManager.SideNum;
                    Platform.FlurryLogEventMap(FlurryTitle.Store, FlurryEvent.SkipMission, "1-" + level);
                }
            }
            else
            {
                Platform.FlurryLogEventMap(FlurryTitle.ChargeSoure, FlurryEvent.SkipMission, "show");
                DialogPurchase.FlurryFirst = FlurryEvent.SkipMission;
                DialogPurchase.FlurrySecond = string.Empty;
                ShellManager.Instance.ShowDialogPurchase(ECurrencyType.SOFT, null);
            }
        }
    }
    //水提神
    public void Drink(Action CallBack)
    {
        // Drinking costs a fixed 250 money. A shortfall opens the HARD dialog, the money one.
        int Price = 250;
        if (this.StoreManager.gameData.moneyNum >= Price)
        {
            this.StoreManager.gameData.moneyNum -= Price;
            CallBack.Invoke();
            this.StoreManager.Save();
            Platform.FlurryLogEventMap(FlurryTitle.Store, FlurryEvent.DrinkRecover, "Drink");
        }
        else
        {
            Platform.FlurryLogEventMap(FlurryTitle.ChargeSoure, FlurryEvent.DrinkRecover, "show");
            DialogPurchase.FlurryFirst = FlurryEvent.DrinkRecover;
            DialogPurchase.FlurrySecond = string.Empty;
            ShellManager.Instance.ShowDialogPurchase(ECurrencyType.HARD, null);
        }
    }
    // 课堂跳过
    public void SkipClass(Action CallBack, bool isAds = false)
    {
        // Skipping a class mirrors SkipMission: 10 gems or an ad, with events keyed as "2-"
        // followed by the class index.
        int Price = 10;
        if (isAds)
        {
            instance.StoreManager.gameData.AdsSkipNum++;
            CallBack.Invoke();
            if (instance.ModeManager.ClassNum != -1)
            {
                int classIndex = instance.ModeManager.ClassNum;
                Platform.FlurryLogEventMap(FlurryTitle.Store, FlurryEvent.SkipClass, "2-" + classIndex);
                Platform.FlurryLogEventMap(FlurryTitle.View, FlurryEvent.SkipClass, " ");
            }
        }
        else
        {
            if (this.StoreManager.gameData.gemNum >= Price)
            {
                this.StoreManager.gameData.gemNum -= Price;
                CallBack.Invoke();
                this.StoreManager.Save();
                if (instance.ModeManager.ClassNum != -1)
                {
                    int classIndex = instance.ModeManager.ClassNum;
                    Platform.FlurryLogEventMap(FlurryTitle.Store, FlurryEvent.SkipClass, "2-" + classIndex);
                }
            }
            else
            {
                Platform.FlurryLogEventMap(FlurryTitle.ChargeSoure, FlurryEvent.SkipClass, "show");
                DialogPurchase.FlurryFirst = FlurryEvent.SkipClass;
                DialogPurchase.FlurrySecond = string.Empty;
                ShellManager.Instance.ShowDialogPurchase(ECurrencyType.SOFT, null);
            }
        }
    }

    // 进入游戏
    public void EnterGame(Action CallBack)
    {
        // 进入游戏费用
        int Price = 100;
        // Entry costs a fixed 100 money and is charged before the callback starts the game.
        if (this.StoreManager.gameData.moneyNum >= Price)
        {
            this.StoreManager.gameData.moneyNum -= Price;
            CallBack.Invoke();
            this.StoreManager.Save();
            Platform.FlurryLogEventMap(FlurryTitle.Store, FlurryEvent.CasualGame, "EnterGame");
        }
        else
        {
            Platform.FlurryLogEventMap(FlurryTitle.ChargeSoure, FlurryEvent.CasualGame, "show");
            DialogPurchase.FlurryFirst = FlurryEvent.CasualGame;
            DialogPurchase.FlurrySecond = string.Empty;
            ShellManager.Instance.ShowDialogPurchase(ECurrencyType.HARD, null);
        }
    }
    //获取解锁了史料收集武器数
    public int GetCollectWeaponNum(int id)
    {
        // Counts the true flags among the first WeaponCollectNum entries of row id. Entries past
        // that length are ignored.
        int count = 0;
        for (int i = 0; i < GlobeData.WeaponCollectNum; i++)
        {
            if (this.StoreManager.gameData.WeaponCollect[id][i])
            {
                count++;
            }
        }

        return count;
    }




    /// <summary>
    /// 获取Ai 本地数据 血量
    /// </summary> 
    /// <returns></returns>
    public float GetAiMaxHealth(int level, E_EnemyType type)
    {
        // The AI lookups forward the level and enemy type unchanged to the StorageManager tables.
        return this.StorageManager.GetAiHealth(level, type);
    }
    /// <summary>
    /// 获取Ai 本地数据 伤害
    /// </summary> 
    /// <returns></returns>
    public float GetAiDamage(int level, E_EnemyType type)
    {
        return this.StorageManager.GetAiDamage(level, type);
    }


    /// <summary>
    /// 获取Ai 本地数据 动作间隔时间
    /// </summary> 
    /// <returns></returns>
    public float GetAiTime(int level, E_EnemyType type)
    {
        return this.StorageManager.GetAiTime(level, type);
    }
    /// <summary>
    /// 获取ai 等级
    /// </summary>
    /// <returns></returns>
    public int GetAiLevel()
    {
        int levelIndex = 0;

        // In Move mode the AI level follows the player: a zero-based player level plus a random
        // offset. In other modes it comes from the mission table at the GetTargtNum slot.
        if (this.ModeManager.ModeType == E_GameMode.Move)
        {
            // The integer form of Random.Range excludes its upper bound, so the offset is -4 to 1.
            // A player at level 10 gives indices 5 to 10.
            levelIndex = GetExpLevel() - 1 + UnityEngine.Random.Range(-4, 2);
        }
        else
        {
            levelIndex = this.StorageManager.GetMissionAiLevel(GetTargtNum()) - 1;
        }
        // Whatever the source, the index is clamped to 0 to 19, so tables indexed by it need at
        // least 20 rows.
        if (levelIndex < 0)
        {
            levelIndex = 0;
        }

        if (levelIndex > 19)
        {
            levelIndex = 19;
        }

        return levelIndex;
    }

    /// <summary>
    /// 获取玩家等级
    /// </summary>
    /// <returns></returns>
    public int GetExpLevel()
    {
        // The level comes from the total stored experience. Callers subtract 1 to get a zero-based
        // table index.
        int expNum = this.StoreManager.gameData.ExpNum;
        return this.StorageManager.GetPlayerLevel(expNum);
    }
    //设置经验条比率
    public float GetExpRatio()
    {
        int expNum = this.StoreManager.gameData.ExpNum;
        // level is the zero-based index. The bar runs from the previous threshold, or from 0 at
        // the first level, up to the threshold at this index.
        int level = GetExpLevel() - 1;
        int oldExp = 0;
        if (level > 0)
        {
            oldExp = this.StorageManager.GetPlayerNowLevelExp(level - 1);
        }
        int needExp = this.StorageManager.GetPlayerNowLevelExp(level);
        Debug.Log(expNum + " " + oldExp + " " + needExp);
        // For example, with thresholds of 100 and 250 at indices 0 and 1, level index 1 and 175
        // experience give 75 / 150 = 0.5. If the two thresholds are equal, the float division
        // yields infinity or NaN.
        return ((expNum - oldExp) * 1.0f) / (needExp - oldExp);
    }

    /// <summary>
    /// 获取玩家血量
    /// </summary>
    /// <returns></returns>
    public float GetPlayerMaxHealth()
    {
        // Maximum health comes from the table at the zero-based player level.
        int level = GetExpLevel()-1;
        return this.StorageManager.GetPlayerHp(level);
    }
    /// <summary>
    /// 获取玩家属性提升的数值
    /// </summary>
    /// <param name="Type"></param>
    /// <returns></returns>
    public int GetDisPlayerProperty(E_PlayerProperty Type)
    {
        // Both sides add the same stat and hat bonuses, so they cancel. The result is just the
        // growth between the previous and current level tables.
        return GetPlayerProperty(Type) - GetOldPlayerProperty(Type);
    }
    /// <summary>
    /// 获取本级的属性
    /// </summary>
    /// <param name="Type"></param>
    /// <returns></returns>
    public int GetOldPlayerProperty(E_PlayerProperty Type)
    {
        int bonus =0;
        switch (Type)
        {
            case E_PlayerProperty.Attack:
                // The hat bonus from GetHatAllProp applies to all four stats. The charm hat adds
                // only to Charm, and any other enum value gets no bonus.
                bonus = this.StoreManager.gameData.StrengthNum + GetHatAllProp();
                break;
            case E_PlayerProperty.Charm:
                bonus = this.StoreManager.gameData.CharmNum + GetHatAllProp() + GetHatCharm();
                break;
            case E_PlayerProperty.Shot:
                bonus = this.StoreManager.gameData.ShootNum + GetHatAllProp();
                break;
            case E_PlayerProperty.Energy:
                bonus =  this.StoreManager.gameData.StaminaNum + GetHatAllProp();
                break;
        }
        // GetExpLevel() minus 2 is the table index of the level below the current one.
        return this.StorageManager.GetPlayerProperty(GetExpLevel()-2,Type) + bonus;
    }
    /// <summary>
    /// 获取玩家属性
    /// </summary>
    /// <param name="Type"></param>
    /// <returns></returns>
    public int GetPlayerProperty(E_PlayerProperty Type)
    {
        int bonus = 0;
        switch (Type)
        {
            case E_PlayerProperty.Attack:
                bonus = this.StoreManager.gameData.StrengthNum + GetHatAllProp();
                break;
            case E_PlayerProperty.Charm:
                bonus = this.StoreManager.gameData.CharmNum + GetHatAllProp()+GetHatCharm();
                break;
            case E_PlayerProperty.Shot:
                bonus = this.StoreManager.gameData.ShootNum + GetHatAllProp();
                break;
            case E_PlayerProperty.Energy:
                bonus = this.StoreManager.gameData.StaminaNum + GetHatAllProp();
                break;
        }

        // The current stat is the table value at the zero-based level plus trained points and hat
        // bonuses.
        return this.StorageManager.GetPlayerProperty(GetExpLevel()-1, Type)+bonus;
    }
    /// <summary>
    ///  牛奶帽子作用，运营商警戒范围减少
    /// </summary>
    /// <returns></returns>
    public int GetHatDistance()
    {
        // Each hat getter gives a bonus only when its hat is the one equipped, and reads that
        // hat's upgrade level at HatStartNum plus the hat number. Level 0 and level 1 have their
        // own values, and any other level gets the last value; here 20, 15 and 10.
        if (this.StoreManager.gameData.HatNum == 4)
        {
            int hatLevel = this.StoreManager.gameData.WeaponLevel[GlobeData.HatStartNum + 4];
            if (hatLevel == 0)
            {
                return 20;
            }
            else if (hatLevel == 1)
            {
                return 15;
            }
            return 10;
        }
        return 0;
    }
    /// <summary>
    /// 获取奔跑速度：等级
    /// </summary>
    /// <returns></returns>
    public float GetRunSpeed()
    {
        float defaultSpeed = 6.5f;
        int energy = GetPlayerProperty(E_PlayerProperty.Energy);
        // The division is between ints and drops the remainder. Energy 100 adds (100 - 20) / 40 =
        // 2, giving 8.5 before the hat bonus; energy 99 adds only 1, and any energy below 60 adds
        // 0.
        return defaultSpeed + (energy - 20) / 40 + GetHatSpeed();
    }

    /// <summary>
    ///  棒球帽子属性提升
    /// </summary>
    /// <returns></returns>
    public int GetHatAllProp()
    {
        // Hat 0 gives +1, +2 or +3 to every stat, by upgrade level.
        if (this.StoreManager.gameData.HatNum == 0)
        {
            int hatLevel = this.StoreManager.gameData.WeaponLevel[GlobeData.HatStartNum];
            if (hatLevel == 0)
            {
                return 1;
            }
            else if (hatLevel == 1)
            {
                return 2;
            }
            return 3;
        }
        return 0;
    }
    /// <summary>
    ///  红色帽子增加魅力的代码
    /// </summary>
    /// <returns></returns>
    public int GetHatCharm()
    {
        // Hat 3 gives +2, +5 or +10 charm, on top of the bonus for all stats.
        if (this.StoreManager.gameData.HatNum == 3)
        {
            int hatLevel = this.StoreManager.gameData.WeaponLevel[GlobeData.HatStartNum + 3];
            if (hatLevel == 0)
            {
                return 2;
            }
            else if (hatLevel == 1)
            {
                return 5;
            }
            return 10;
        }
        return 0;
    }

    /// <summary>
    /// 黄帽子提升移动速度
    /// </summary>
    /// <returns></returns>
    public float GetHatSpeed()
    {
        // Hat 2 adds 0.2, 0.5 or 1 to run speed.
        if (this.StoreManager.gameData.HatNum == 2)
        {
            int hatLevel = Instance.StoreManager.gameData.WeaponLevel[GlobeData.HatStartNum + 2];
            if (hatLevel == 0)
            {
                return 0.2f;
            }
            else if (hatLevel == 1)
            {
                return 0.5f;
            }
            return 1f;
        }
        return 0f;
    }
    /// <summary>
    /// 蓝色帽子提升寿命
    /// </summary>
    /// <returns></returns>
    public int GetHatRecover()
    {
        // Hat 1 returns 1, 2 or 3. This code only computes the value; its callers decide how it is
        // applied.
        if (this.StoreManager.gameData.HatNum == 1)
        {
            int hatLevel = Instance.StoreManager.gameData.WeaponLevel[GlobeData.HatStartNum + 1];
            if (hatLevel == 0)
            {
                return 1;
            }
            else if (hatLevel == 1)
            {
                return 2;
            }
            return 3;
        }
        return 0;
    }
    /// <summary>
    /// 获取挙武的属性带来的加成
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int GetGlovesProperty(int type)
    {
        // A GlovesNum of -1 means no gloves are equipped, which gives a bonus of 0. Otherwise the
        // equipped number is shifted by the gloves' start offset into the shared inventory table.
        int glovesNum = this.StoreManager.gameData.GlovesNum;
        if (glovesNum == -1)
        {
            return 0;
        }
        return this.StorageManager.GetInventoryPro(glovesNum + GlobeData.GlovesStartNum, type);
    }


    /// <summary>
    ///  根据编号获取炮弹的属性
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int GetSlingProperty(int type)
    {
        // Same scheme as for gloves, using the sling's start offset.
        int slingNum = this.StoreManager.gameData.SlingNum;
        if (slingNum == -1)
        {
            return 0;
        }
        return this.StorageManager.GetInventoryPro(slingNum + GlobeData.SlingStartNum, type);
    }
    /// <summary>
    ///  根据编号获取球棒的属性
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int GetBatProperty(int type)
    {
        // Same scheme, using the bat's start offset.
        int batNum = this.StoreManager.gameData.BatNum;
        if (batNum == -1)
        {
            return 0;
        }
        return this.StorageManager.GetInventoryPro(batNum + GlobeData.BatStartNum, type);
    }
    /// <summary>
    /// 获取boss和敌人的发怒等级
    /// </summary>
    /// <returns></returns>
    public E_GroupLevel GetGroupLevel(E_EnemyType type)
    {
        E_GroupType grType = Utils.GetGroupType(type);
        // Security enemies are always Frendly, whatever the reputation. Every other group's mood
        // comes from its stored reputation, looked up by group index.
        if (grType == E_GroupType.Security)//守卫
        {
            return E_GroupLevel.Frendly;
        }
        int repu = 0;
        repu = instance.StoreManager.gameData.RepuNum[(int)grType];
        return Utils.GetGroupLevel(repu);
    }

    /// <summary>
    /// 获取目标编号
    /// </summary>
    /// <returns></returns>  

    public int GetTargtNum()
    {
        // Main and side missions share one slot range. MainNum 3 maps to slot 0, and SideNum maps
        // to SideNum plus 19, so SideNum 1 is slot 20. With neither active, the result is -1.
        if (this.ModeManager.MainNum != -1)
        {
            return this.ModeManager.MainNum - 3;
        }
        else if (this.ModeManager.SideNum != -1)
        {
            return this.ModeManager.SideNum + 19;
        }
        return -1;
    }
    /// <summary>
    /// 记录任务数据变化
    /// missionIndex 任务序号   firstGoal secondGoal 任务目标判定
    /// </summary>
    /// <param name="missionIndex"></param>
    /// <param name="firstGoal"></param>
    /// <param name="secondGoal"></param>
    private void UpdateGoal( int missionIndex,bool firstGoal, bool secondGoal)
    {
        // Slot -1, or any negative slot, updates nothing: no flags, no stored level, and no
        // currentCompleteNum.
        if (missionIndex == -1)
        {
            return;
        }
        int completeLevel = 0;
        if (missionIndex < 0)
        {
            return;
        }

        // A mission whose first goal text is empty has no goals, and finishing it counts as full
        // completion, level 3.
        if (GlobeData.TaskFirstGoal[missionIndex] == string.Empty)  //探查性任务
        {
            completeLevel = 3;
        }
        else if (GlobeData.TaskSecondGoal[missionIndex] == string.Empty)
        {
            // With one goal, level 3 needs the stored first flag and level 1 is the minimum. Flags
            // are only ever set, so a goal met in any earlier run still counts.
            if (!this.StoreManager.gameData.MissionData[missionIndex].completeFlag[0] && firstGoal)
            {
                this.StoreManager.gameData.MissionData[missionIndex].completeFlag[0] = true;
            }
            if (this.StoreManager.gameData.MissionData[missionIndex].completeFlag[0])
            {
                completeLevel = 3;
            }
            else
            {
                completeLevel = 1;
            }
        }
        else
        {
            // With two goals, both flags give level 3, one flag gives level 2, and none gives
            // level 1.
            if (!this.StoreManager.gameData.MissionData[missionIndex].completeFlag[0] && firstGoal)
            {
                this.StoreManager.gameData.MissionData[missionIndex].completeFlag[0] = true;
            }
            if (!this.StoreManager.gameData.MissionData[missionIndex].completeFlag[1] && secondGoal)
            {
                this.StoreManager.gameData.MissionData[missionIndex].completeFlag[1] = true;
            }
            if (this.StoreManager.gameData.MissionData[missionIndex].completeFlag[1] && this.StoreManager.gameData.MissionData[missionIndex].completeFlag[0])
            {
                completeLevel = 3;
            }
            else if (this.StoreManager.gameData.MissionData[missionIndex].completeFlag[1] || this.StoreManager.gameData.MissionData[missionIndex].completeFlag[0])
            {
                completeLevel = 2;
            }
            else
            {
                completeLevel = 1;
            }
        }
        // The stored level is copied out before it can rise, which lets GetMissionComReward tell a
        // first clear (0) from a repeat. After that the stored level only ever increases: a 2
        // followed by a run scoring 1 stays 2.
        this.ModeManager.compeleteNum = this.StoreManager.gameData.MissionData[missionIndex].completeNum;
        if (this.StoreManager.gameData.MissionData[missionIndex].completeNum < completeLevel)
        {
            this.StoreManager.gameData.MissionData[missionIndex].completeNum = completeLevel;
        }
        // The first-play event is sent once per slot. Slots below 20 are logged as main missions
        // numbered from 1, and slot 20 and above as side missions, so slot 20 becomes "1-1".
        if (!this.StoreManager.gameData.MissionData[missionIndex].NotFirst)
        {
            if (missionIndex < 20)
            {
                Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelFirstPlay, "0-" + (missionIndex + 1));
            }
            else
            {
                Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelFirstPlay, "1-" + (missionIndex - 19));
            }
        }
        this.StoreManager.gameData.MissionData[missionIndex].NotFirst = true;
        // This holds the level earned in this run, not the stored best, for use in the win events.
        currentCompleteNum = completeLevel;
    }
    //更新数据
    public void UpdateData()
    {
        // A basketball run outside a class that was not completed shows the failure screen and
        // returns. No progress, reward or save is applied.
        if (this.ModeManager.ModeType == E_GameMode.Basketball && this.ModeManager.ClassNum == -1 && !this.ModeManager.ClassDone)
        {
            MonoInstance<UIPlaying>.Instance.ShowMissionFail(false,false);
            return;
        }
        // Main mission 10 has its slot recomputed from GetTargtNum, which gives 7.
        if (this.ModeManager.MainNum == 10)
        {
            this.ModeManager.MissionNum = instance.GetTargtNum() ;
        }
        if (this.ModeManager.MainNum == 2) //穿着内衣下山
        {
            // Mission 2 uses slot 0, the same slot as main mission 3.
            this.ModeManager.MissionNum = 0;
        }
        //更新任务目标
        UpdateGoal( this.ModeManager.MissionNum, this.ModeManager.GoalFlag[0], this.ModeManager.GoalFlag[1]);
        //更新任务信息
        UpdateMissionInfo();
        //更新课堂任务
        UpdateClassData();
        //获取任务完成的奖励
        GetMissionComReward();
        //显示结束UI
        ShowEndUI();
        // The sub-steps change data in memory, and this single save at the end persists them.
        this.StoreManager.Save();
    }


    /// <summary>
    /// 显示结束面板
    /// </summary>
    private void ShowEndUI()
    {
        // The black-screen effect is decided by ModeManager and runs before the end screen is
        // chosen.
        if (this.ModeManager.ShouldShowBlack())
        {
            BlackScreen.instance.BlackSc();
        }
        //显示结算画面
        if (this.ModeManager.MainNum != -1)
        {
            MonoInstance<UIPlaying>.Instance.ShowMissionEnd(this.ModeManager.MainNum, E_TaskType.Main, true);
        }
        else if (this.ModeManager.SideNum != -1)
        {
            // Side mission 10 passes false to the end screen, while other side missions and all
            // main missions pass true.
            if (this.ModeManager.SideNum==10)
            {
                MonoInstance<UIPlaying>.Instance.ShowMissionEnd(this.ModeManager.SideNum, E_TaskType.Side, false);
            }
            else
            {
                MonoInstance<UIPlaying>.Instance.ShowMissionEnd(this.ModeManager.SideNum, E_TaskType.Side, true);
            }
        }
        else if(this.ModeManager.ClassNum != -1)
        {
            if (this.ModeManager.ClassDone)  //完成课堂任务
            {
                MonoInstance<UIPlaying>.Instance.ShowClassEnd(this.ModeManager.ClassNum, true);
            }
            else
            {
                MonoInstance<UIPlaying>.Instance.ShowClassFail();
            }
        }
    }

    /// <summary>
    /// 更新任务信息
    /// </summary>
    private void UpdateMissionInfo()
    {
        if (this.ModeManager.MainNum != -1)
        {
            Debug.Log(this.StoreManager.gameData.MainNum + " " + this.ModeManager.MainNum);
            // Unlocks run only when this main mission is beyond the saved progress, so replaying
            // an older mission grants nothing.
            if (this.StoreManager.gameData.MainNum < this.ModeManager.MainNum)
            {
                if (this.ModeManager.MainNum == 2)//任务2,3获得挙武
                {
                    // Mission 2 only hands out the first gloves and equips them. It never raises
                    // the saved MainNum.
                    if (!this.StoreManager.gameData.WeaponFlag[GlobeData.GlovesStartNum])//重玩任务不再获得奖励
                    {
                        LockGift = true;
                        this.StoreManager.gameData.GlovesNum = 0;
                        this.StoreManager.gameData.WeaponFlag[GlobeData.GlovesStartNum] = true;
                        this.StoreManager.gameData.LockGloves = false;
                    }
                }
                else if (this.ModeManager.MainNum != 2)
                {
                    
                    // Progress is saved before the unlock checks, which compare the saved value
                    // against 5 and 8.
                    this.StoreManager.gameData.MainNum = this.ModeManager.MainNum;
                    LockGift = false;
                    if (this.StoreManager.gameData.MainNum == 5)    //任务6 解锁球棒
                    {
                        if (!this.StoreManager.gameData.WeaponFlag[GlobeData.BatStartNum])//重玩任务不再获得奖励
                        {
                            LockGift = true;
                            this.StoreManager.gameData.BatNum = 0;
                            this.StoreManager.gameData.WeaponFlag[GlobeData.BatStartNum] = true;
                            this.StoreManager.gameData.LockBat = false;
                        }
                    }
                    else if (this.StoreManager.gameData.MainNum == 8)   //任务8 解锁皮弹
                    {
                        if (!this.StoreManager.gameData.WeaponFlag[GlobeData.SlingStartNum])//重玩任务不再获得奖励
                        {
                            LockGift = true;
                            this.StoreManager.gameData.SlingNum = 0;
                            this.StoreManager.gameData.WeaponFlag[GlobeData.SlingStartNum] = true;
                            this.StoreManager.gameData.LockSling = false;
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// 课堂数据更新
    /// </summary>
    public void UpdateClassData()
    {
        // The reward outputs are reset first, so they hold the defaults when no class is active.
        ClassRewardType = 0;
        ClassRewardNum = 100;
        if (this.ModeManager.ClassNum != -1)
        {
            int classIndex = this.ModeManager.ClassNum;
            // LastClassNum is updated only after a failure, so it differs from ClassNum after a
            // win. The next attempt is then logged as a first play.
            if (this.StoreManager.gameData.LastClassNum[classIndex] != this.StoreManager.gameData.ClassNum[classIndex])
            {
                Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelFirstPlay, "2-" + classIndex + "-" + this.StoreManager.gameData.ClassNum[classIndex]);
            }
            if (this.ModeManager.ClassDone)  //完成课堂任务
            {
                Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelWin, "2-" + classIndex + "-" + this.StoreManager.gameData.ClassNum[classIndex]);
                Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelWinNew, "2-" + classIndex + "-" + this.StoreManager.gameData.ClassNum[classIndex]);
                // Each class gives stat points for its first five wins, read from ClassRewardData.
                // Its first win gives 2, and the fifth gives 5. A class index of 4 or more records
                // the reward type, but no stat is changed.
                if (this.StoreManager.gameData.ClassNum[classIndex] < 5)
                {
                    Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelFirstWin, "2-" + classIndex + "-" + this.StoreManager.gameData.ClassNum[classIndex]);
                    ClassRewardType = classIndex;
                    // Read before the increment; ClassNum[classIndex] is below 5 here, so the index
                    // stays inside the five-entry table.
                    ClassRewardNum = ClassRewardData[this.StoreManager.gameData.ClassNum[classIndex]];
                    this.StoreManager.gameData.ClassNum[classIndex]++;
                    switch (classIndex)
                    {
                        case 0:
                            this.StoreManager.gameData.StaminaNum += ClassRewardNum;
                            break;
                        case 1:
                            this.StoreManager.gameData.StrengthNum += ClassRewardNum;
                            break;
                        case 2:
                            this.StoreManager.gameData.CharmNum += ClassRewardNum;
                            break;
                        case 3:
                            this.StoreManager.gameData.ShootNum += ClassRewardNum;
                            break;
                    }
                }
                else
                {
                    // After five wins, a class pays 200 experience instead, and sets IsShowLevelUp
                    // if that crosses a level threshold.
                    ClassRewardType = 4;
                    ClassRewardNum = 200;
                    int oldlevel = GetExpLevel();
                    this.StoreManager.gameData.ExpNum += ClassRewardNum;
                    int newLev = GetExpLevel();
                    if (newLev > oldlevel)
                    {
                        IsShowLevelUp = true;
                    }
                    else
                    {
                        IsShowLevelUp = false;
                    }
                }
                // Only the win branch saves here. Failure bookkeeping is saved by the caller's
                // later save.
                this.StoreManager.Save();
            }
            else //课堂任务失败
            {
                Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelFail, "2-" + classIndex + "-" + this.StoreManager.gameData.ClassNum[classIndex]);
                //失败的情况
                if (this.StoreManager.gameData.LastClassNum[classIndex] == this.StoreManager.gameData.ClassNum[classIndex])
                {
                    // ClassFirstFail is false when the last recorded attempt at this class ended
                    // at the same win count, meaning it was already failed at this stage. After
                    // the check, the counts are aligned.
                    this.ModeManager.ClassFirstFail = false;
                }
                else
                {
                    this.ModeManager.ClassFirstFail = true;
                }
                this.StoreManager.gameData.LastClassNum[classIndex] = this.StoreManager.gameData.ClassNum[classIndex];
            }
        }
    }
    //获取完成度达到的奖励
    private void GetMissionComReward()
    {
        // The slot mirrors GetTargtNum, except that mission 2 shares slot 0 with mission 3. With
        // neither a main nor a side mission, as in a class, no mission reward is given.
        if (this.ModeManager.MainNum == 2)
        {
            missionSlot = 0;
        }
        else if (this.ModeManager.MainNum != -1)
        {
            missionSlot = this.ModeManager.MainNum - 3;
        }
        else if (this.ModeManager.SideNum != -1)
        {
            missionSlot = this.ModeManager.SideNum + 19;
        }
        else
        {
            return;
        }

        // compeleteNum was copied in UpdateGoal before completeNum was raised, so 0 here means
        // this mission had never been cleared before this run; UpdateSkipMission copies it the same way.
        if (this.ModeManager.compeleteNum == 0)  //首次游玩
        {
            //获得现金奖励
            moneyNum = this.StorageManager.GetMissionFirstCoin(missionSlot);
            //获得经验奖励
            expNum = this.StorageManager.GetMissionFirstExp(missionSlot);
            //势力1
            repuType0 = this.StorageManager.GetMissionRepuType0(missionSlot);
            // First-clear rewards use their own coin, exp and reputation columns. The reputation
            // types are the same for a first clear and a repeat.
            repuNum0 = this.StorageManager.GetMissionFirstRepu0(missionSlot);
            //势力2
            repuType1 = this.StorageManager.GetMissionRepuType1(missionSlot);
            repuNum1 = this.StorageManager.GetMissionFirstRepu1(missionSlot);

            if (this.ModeManager.MainNum != -1)
            {
                int missionId = this.ModeManager.MainNum - 2;

                // MainNum 2 gives missionId 0 and is left out of the win events.
                if (missionId >= 1)
                {
                    Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelFirstWin, "0-" + missionId);
                    Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelWinNew, "0-" + missionId);
                    Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelWin, "0-" + missionId + "-" + currentCompleteNum);

                }

            }
            else if (this.ModeManager.SideNum != -1)
            {
                int missionId = this.ModeManager.SideNum;
                Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelFirstWin, "1-" + missionId);
                Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelWinNew, "1-" + missionId);
                Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelWin, "1-" + missionId + "-" + currentCompleteNum);

            }
        }
        else  //非首次完成
        {
            //获得现金奖励
            moneyNum = this.StorageManager.GetMissionRepeatCoin(missionSlot);
            //获得经验奖励
            expNum = this.StorageManager.GetMissionRepeatExp(missionSlot);

            repuType0 = this.StorageManager.GetMissionRepuType0(missionSlot);
            repuNum0 = this.StorageManager.GetMissionRepeatRepu0(missionSlot);

            repuType1 = this.StorageManager.GetMissionRepuType1(missionSlot);
            repuNum1 = this.StorageManager.GetMissionRepeatRepu1(missionSlot);
            if (this.ModeManager.MainNum != -1)
            {
                int missionId = this.ModeManager.MainNum - 2;
                if (missionId >= 1)
                {
                    Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelWinNew, "0-" + missionId);
                    Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelWin, "0-" + missionId + "-" + currentCompleteNum);

                }

            }
            else if (this.ModeManager.SideNum != -1)
            {
                int missionId = this.ModeManager.SideNum;
                Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelWin, "1-" + missionId + "-" + currentCompleteNum);
                Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelWinNew, "1-" + missionId);
            }
        }

        // The rewards are added in memory without saving here. UpdateData saves afterwards, and
        // UpdateSkipMission relies on later saves.
        this.StoreManager.gameData.moneyNum += moneyNum;
        int oldLevel = GetExpLevel();
        this.StoreManager.gameData.ExpNum += expNum;
        int newLevel = GetExpLevel();
        // IsShowLevelUp is always overwritten, so it reflects only the most recent reward.
        if (newLevel > oldLevel)
        {
            IsShowLevelUp = true;
        }
        else
        {
            IsShowLevelUp = false;
        }
        // The top menu is refreshed after money and experience change but before reputation is
        // added.
        ShellManager.Instance.TopMenu.Refresh();
        AddRepu(repuType0, repuNum0);
        AddRepu(repuType1, repuNum1);
    }

    // 增加势力
    public void AddRepu(int type, int num)
    {
        // A type of -1 adds nothing, and 4 adds num to every one of the GroupNum groups. Any other
        // value is used directly as a group index.
        if (type == -1)
        {
            return;
        }
        else if (type == 4)
        {
            for (int i = 0; i < GlobeData.GroupNum; i++)
            {
                this.StoreManager.gameData.RepuNum[i] += num;
            }
        }
        else
        {
            this.StoreManager.gameData.RepuNum[type] += num;
        }
    }

    //增加一次攻击行为
    public void AddAttack()
    {
        // Every 20 attacks add one strength point and one extra-strength count, until the extra
        // count reaches GlobeData.ExtraPropNum. The counter resets even at the cap, so progress
        // past the cap is dropped.
        this.StoreManager.gameData.AttackCount++;
        if (Instance.StoreManager.gameData.AttackCount >= 20)
        {
            this.StoreManager.gameData.AttackCount = 0;
            if (this.StoreManager.gameData.ExtraStrengthNum < GlobeData.ExtraPropNum)
            {
                this.StoreManager.gameData.ExtraStrengthNum++;
                this.StoreManager.gameData.StrengthNum++;
                ShellManager.Instance.ShowDialogAddProp(0);
            }
        }
        this.StoreManager.Save();
    }

    //增加100m距离
    public void AddRun()
    {
        // The same scheme with 300 calls gives one stamina point, and dialog 1 is shown.
        this.StoreManager.gameData.RunCount++;
        if (Instance.StoreManager.gameData.RunCount >= 300)
        {
            this.StoreManager.gameData.RunCount = 0;
            if (this.StoreManager.gameData.ExtraStaminaNum < GlobeData.ExtraPropNum)
            {
                this.StoreManager.gameData.ExtraStaminaNum++;
                this.StoreManager.gameData.StaminaNum++;
                ShellManager.Instance.ShowDialogAddProp(1);
            }
        }

        this.StoreManager.Save();
    }
    //送礼成功
    public void AddGift()
    {
        // The same scheme with 5 successful gifts gives one charm point, and dialog 2 is shown.
        this.StoreManager.gameData.GiftCount++;
        if (Instance.StoreManager.gameData.GiftCount >= 5)
        {
            this.StoreManager.gameData.GiftCount = 0;
            if (this.StoreManager.gameData.ExtraCharmNum < GlobeData.ExtraPropNum)
            {
                this.StoreManager.gameData.ExtraCharmNum++;
                this.StoreManager.gameData.CharmNum++;
                ShellManager.Instance.ShowDialogAddProp(2);
            }
        }
        this.StoreManager.Save();
    }
    //一次射击
    public void AddShot()
    {
        // Same pattern: 30 shots give one shooting point, within the same cap.
        this.StoreManager.gameData.ShootCount++;
        if (Instance.StoreManager.gameData.ShootCount >= 30)
        {
            this.StoreManager.gameData.ShootCount = 0;
            if (this.StoreManager.gameData.ExtraShootNum < GlobeData.ExtraPropNum)
            {
                this.StoreManager.gameData.ExtraShootNum++;
                this.StoreManager.gameData.ShootNum++;
                ShellManager.Instance.ShowDialogAddProp(3);
            }
        }
        // Each of these counters is saved on every call, not only when a point is granted.
        this.StoreManager.Save();
    }

    //更新跳过课堂后的数据
    public void UpdateSkipClass()
    {
        // ClassDone is forced true before the shared class update, so a skip earns the same stat
        // or experience reward as a win. The end screen is then shown with false.
        this.ModeManager.ClassDone = true;
        UpdateClassData();
        MonoInstance<UIPlaying>.Instance.ShowClassEnd(this.ModeManager.ClassNum, false);
    }

    //更新通过任务后的数据
    public void UpdateSkipMission()
    {
        // MainNum 2 is moved on to 3 before rewards so the skip counts as clearing it and can
        // raise the saved MainNum; its slot is 0, as in UpdateData.
        if (this.ModeManager.MainNum == 2)//任务0-1
        {
            this.ModeManager.MainNum = 3;
            this.ModeManager.MissionNum = 0;
        }

        // A skip records completion level 1 where none was earned, so a later full clear can still raise it.
        this.ModeManager.compeleteNum = this.StoreManager.gameData.MissionData[this.ModeManager.MissionNum].completeNum;
        if (this.StoreManager.gameData.MissionData[this.ModeManager.MissionNum].completeNum < 1)
        {
            this.StoreManager.gameData.MissionData[this.ModeManager.MissionNum].completeNum = 1;
        }
        // The skip runs the unlocks and the reward, but not UpdateGoal. No goal flags are set, and
        // the win events reuse the currentCompleteNum left from the last scored run.
        UpdateMissionInfo();
        GetMissionComReward();
        // Both end screens receive false, unlike the main-mission path in ShowEndUI.
        if (this.ModeManager.MainNum != -1)
        {
            MonoInstance<UIPlaying>.Instance.ShowMissionEnd(this.ModeManager.MainNum, E_TaskType.Main, false);
        }
        else if (this.ModeManager.SideNum != -1)
        {
            MonoInstance<UIPlaying>.Instance.ShowMissionEnd(this.ModeManager.SideNum, E_TaskType.Side, false);
        }
    }
}
