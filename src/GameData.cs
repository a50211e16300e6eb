using System;

/// <summary>
/// The player's progress, serialized whole through LitJson under prefsKey beside SettingData and
/// PlayerBaseData. A fresh install loads an empty record (IsFirst false), and AppManager then calls
/// Init and saves it.
/// </summary>
public class GameData : RWData
{
	/// <summary>
	/// Not readonly: LitJson also writes public static fields and sets them again on reading, which
	/// .NET refuses for a readonly static.
	/// </summary>
	public static string prefsKey = "GameData";

	public bool IsFirst;

	public int moneyNum;

	public int gemNum;

	public int ExpNum;

	/// <summary>
	/// Respect of each group, indexed by E_GroupType (Nerds to Preppies).
	/// </summary>
	public int[] RepuNum;

	/// <summary>
	/// Furthest main mission reached: 0 before the tutorial, 1 after it, 22 when the story is done.
	/// </summary>
	public int MainNum;

	/// <summary>
	/// One entry per mission slot: main missions 0-19, side missions 20-37.
	/// </summary>
	public MissionData[] MissionData;

	/// <summary>
	/// Class tiers passed, per class (chemistry, biology, English, basketball).
	/// </summary>
	public int[] ClassNum;

	/// <summary>
	/// The tier a class was last failed at; -1 until it is failed.
	/// </summary>
	public int[] LastClassNum;

	/// <summary>
	/// Owned flag and upgrade level of each shop item, by shop id: bats from BatStartNum, gloves
	/// from GlovesStartNum, hats from HatStartNum, slingshots from SlingStartNum.
	/// </summary>
	public bool[] WeaponFlag;

	public int[] WeaponLevel;

	/// <summary>
	/// Collected pieces of the three collectable weapons, WeaponCollectNum each.
	/// </summary>
	public bool[][] WeaponCollect;

	/// <summary>
	/// Rewards claimed for collecting, two per collectable weapon; DialogCollect creates it on
	/// first use.
	/// </summary>
	public bool[][] WeaponClam;

	/// <summary>
	/// Stock of each vending machine item: 0-1 drinks, 2-8 flowers.
	/// </summary>
	public int[] VMNum;

	/// <summary>
	/// The drink on the drink button (VMNum slot 0 or 1).
	/// </summary>
	public int DrinkNum;

	/// <summary>
	/// Equipped item of each kind, counted from its start number; -1 for none.
	/// </summary>
	public int GlovesNum;

	public int BatNum;

	public int SlingNum;

	public int HatNum;

	public bool LockGloves;

	public bool LockBat;

	public bool LockSling;

	/// <summary>
	/// Stat points gained on top of the level table.
	/// </summary>
	public int StrengthNum;

	public int StaminaNum;

	public int CharmNum;

	public int ShootNum;

	/// <summary>
	/// Of those, the points gained by practice, capped at GlobeData.ExtraPropNum.
	/// </summary>
	public int ExtraStrengthNum;

	public int ExtraStaminaNum;

	public int ExtraCharmNum;

	public int ExtraShootNum;

	public int AttackCount;

	public int RunCount;

	public int GiftCount;

	public int ShootCount;

	public bool IsTutorial;

	public bool TutorialGloves;

	public bool TutorialBat;

	public bool TutorialSling;

	public bool TutorialDrink;

	public bool TutorialRespect;

	public MySaleData SaleData;

	public int GameHighestScore;

	/// <summary>
	/// Ads watched today for gems and for skips; AdsDay is the day (in GlobeData.dayTime units) the
	/// counts belong to.
	/// </summary>
	public int AdsGemNum;

	public int AdsSkipNum;

	public long AdsDay;

	/// <summary>
	/// A new game. Fields not set here start at 0 or false.
	/// </summary>
	public void Init()
	{
		IsFirst = true;
		moneyNum = 1000;
		gemNum = 10;
		RepuNum = new int[GlobeData.GroupNum];
		MissionData = new MissionData[GlobeData.TaskNumLen];
		for (int i = 0; i < MissionData.Length; i++)
		{
			MissionData[i] = new MissionData();
			MissionData[i].completeFlag = new bool[2];
		}
		ClassNum = new int[GlobeData.ClassNumLen];
		LastClassNum = new int[GlobeData.ClassNumLen];
		for (int i = 0; i < LastClassNum.Length; i++)
		{
			LastClassNum[i] = -1;
		}
		WeaponFlag = new bool[GlobeData.WeaponNumLen];
		WeaponLevel = new int[GlobeData.WeaponNumLen];
		WeaponCollect = new bool[3][];
		for (int i = 0; i < WeaponCollect.Length; i++)
		{
			WeaponCollect[i] = new bool[GlobeData.WeaponCollectNum];
		}
		VMNum = new int[GlobeData.VMNumLen];
		GlovesNum = -1;
		BatNum = -1;
		SlingNum = -1;
		HatNum = -1;
		LockGloves = true;
		LockBat = true;
		LockSling = true;
		SaleData = new MySaleData();
	}

	/// <summary>
	/// Up to 5 gem ads a day.
	/// </summary>
	public bool CanShowGemAds()
	{
		CheckAdsDay();
		return AdsGemNum < 5;
	}

	/// <summary>
	/// Up to 3 skips by ad a day.
	/// </summary>
	public bool CanShowSkipAds()
	{
		CheckAdsDay();
		return AdsSkipNum < 3;
	}

	// Starts the counts again on a new day.
	private void CheckAdsDay()
	{
		long day = DateTime.Now.Ticks / GlobeData.dayTime;
		if (day != AdsDay)
		{
			AdsDay = day;
			AdsGemNum = 0;
			AdsSkipNum = 0;
		}
	}
}
