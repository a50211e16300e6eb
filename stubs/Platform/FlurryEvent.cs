// Stands in for the native bridge's FlurryEvent: the analytics event names, and the tutorial steps.
public static class FlurryEvent
{
	public const string Cash = "Cash";
	public const string CasualGame = "CasualGame";
	public const string DailyBonus = "DailyBonus";
	public const string Direct = "Direct";
	public const string DrinkRecover = "DrinkRecover";
	public const string Gem = "Gem";
	public const string ItemCollection = "ItemCollection";
	public const string ItemCollection_full = "ItemCollection_full";
	public const string ItemPurchase = "ItemPurchase";
	public const string ItemRevival = "ItemRevival";
	public const string ItemUpgrade = "ItemUpgrade";
	public const string KnockDown = "KnockDown";
	public const string LTOBuy = "LTOBuy";
	public const string LTOLevel = "LTOLevel";
	public const string LTOShow = "LTOShow";
	public const string LTOSuccess = "LTOSuccess";
	public const string LevelFail = "LevelFail";
	public const string LevelFirstPlay = "LevelFirstPlay";
	public const string LevelFirstWin = "LevelFirstWin";
	public const string LevelPause = "LevelPause";
	public const string LevelStart = "LevelStart";
	public const string LevelWin = "LevelWin";
	public const string LevelWinNew = "LevelWinNew";
	public const string Newbie = "Newbie";
	public const string SendGift = "SendGift";
	public const string SkipClass = "SkipClass";
	public const string SkipMission = "SkipMission";

	// Tutorial steps by AppManager.GuideFlag index (0-13).
	public static readonly string[] GuideArry =
	{
		"Step0", "Step1", "Step2", "Step3", "Step4", "Step5", "Step6",
		"Step7", "Step8", "Step9", "Step10", "Step11", "Step12", "Step13",
	};
}
