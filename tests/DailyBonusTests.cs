/*
 * Builds the daily bonus dialog from prefabs whose named children are wired in, opens it through
 * the shell and reads back the day cells it lays under its parent. One test claims the first day
 * twice and checks the money, the top bar, the cell marks and that the sum survives a restart. The
 * other seeds the claim count in PlayerPrefs before opening, then checks which cell is selected
 * and what a claim adds.
 */
using UnityEngine;
using Xunit;

// The daily bonus dialog offers today's day, which is claimed once and shows on the top bar. Rule:
// the day is the claims so far, counted round a week, and each day grants what its cell shows.
public class DailyBonusTests : SchoolTest
{
	static GameObject Cell(string name)
	{
		DailyItem item = Prefab<DailyItem>(name);
		Wire(item, "LabelDay", "labelNum", "Check", "Select", "img:5");
		return item.gameObject;
	}

	static DailyItem[] Open()
	{
		DialogDailyBonus prefab = Dialog<DialogDailyBonus>();
		Wire(prefab, "parent", "ButtonClose", "leftImg:4", "leftLabel:4");
		prefab.ButtonClose.AddComponent<BoxCollider>();
		prefab.dailyItemShort = Cell("DailyItemShort");
		prefab.dailyItemLong = Cell("DailyItemLong");
		StartGame().ShowDialogDailyBonus();
		// Cells come back in child order, so index i is day i + 1; the test reads "DAY 7" at index
		// 6.
		return Popup<DialogDailyBonus>().parent.GetComponentsInChildren<DailyItem>();
	}

	[Fact]
	public void TodaysBonusIsClaimedOnceAndShownOnTheTopBar()
	{
		DailyItem[] days = Open();
		Assert.Equal(7, days.Length);
		Assert.Equal("DAY 7", days[6].LabelDay.text);
		Assert.True(days[0].Select.activeSelf);

		days[0].ClickAction();
		// The second click pays nothing: 1000 at the start plus 100 once gives 1100.
		days[0].ClickAction();
		Assert.Equal(1100, AppManager.Instance.StoreManager.gameData.moneyNum);
		Assert.Equal("1100", ((TopMenu)ShellManager.Instance.TopMenu).money.text);
		Assert.True(days[0].Check.activeSelf);
		Assert.False(days[0].Select.activeSelf);

		Popup<DialogDailyBonus>().CloseAction();
		Frames(1);
		Assert.Equal(0, ShellManager.Instance.popupsRoot.childCount);
		// A new StoreManager reads the saved data, so the claim must have been stored.
		Restart();
		Assert.Equal(1100, new StoreManager().gameData.moneyNum);
	}

	[Theory]
	[InlineData(7, false, 0, "money", 100)]
	[InlineData(1, false, 1, "hat", 1)]
	[InlineData(8, true, 1, "gem", 5)]
	[InlineData(5, false, 5, "card1", 2)]
	[InlineData(6, false, 6, "gloves", 1)]
	[InlineData(13, true, 6, "card8", 1)]
	public void DayIsClaimsRoundAWeekAndGrantsWhatItsCellShows(int claims, bool owned, int day, string reward, int num)
	{
		GameData data = AppManager.Instance.StoreManager.gameData;
		// When the hat and these gloves are already owned, their days grant something else: 8
		// claims give day 1 five gems, 13 claims give day 6 one card8.
		data.WeaponFlag[GlobeData.HatStartNum] = data.WeaponFlag[GlobeData.GlovesStartNum + 2] = owned;
		PlayerPrefs.SetInt("Platform.BonusCount", claims);
		DailyItem[] days = Open();
		Assert.True(days[day].Select.activeSelf);
		Assert.Equal("X " + num, days[day].labelNum.text);

		days[day].ClickAction();
		// Balances start at 1000 money and 10 gems.
		Assert.Equal(reward == "money" ? 1000 + num : 1000, data.moneyNum);
		Assert.Equal(reward == "gem" ? 10 + num : 10, data.gemNum);
		Assert.Equal(reward == "card1" ? num : 0, data.VMNum[1]);
		Assert.Equal(reward == "card8" ? num : 0, data.VMNum[8]);
		Assert.Equal(owned || reward == "hat", data.WeaponFlag[GlobeData.HatStartNum]);
		Assert.Equal(owned || reward == "gloves", data.WeaponFlag[GlobeData.GlovesStartNum + 2]);
	}
}
