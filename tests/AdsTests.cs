/*
 * Tests the shell's ad offers. Each test starts the game through the SchoolTest helpers, builds
 * the offer panel with Offers and advances frames. It then reads which offer face Shown finds
 * active, or which part of the query popup is on. The theories write the saved ad counters and the
 * day stamp before the game starts.
 */
using System;
using UnityEngine;
using Xunit;

// Ad offers show as ready only when an ad is; the stand-in never has one, so the offers show their
// not-ready face and a tap gives nothing. Rule: which offer shows, by the day's ad allowances.
public class AdsTests : SchoolTest
{
	/// <summary>
	/// With no gem ads spent, flag 0 shows the gem offer and flag 1 shows the money offer, as the
	/// first and last GemOffer cases show.
	/// </summary>
	static UIAds Offers(int flag)
	{
		UIAds ads = Child<UIAds>(ShellManager.Instance.gameObject, "Ads");
		Wire(ads, "AdsGem", "AdsMoney", "UnAdsGem", "UnAdsMoney");
		ads.flag = flag;
		ads.IsShow = true;
		return ads;
	}

	static string Shown(UIAds ads)
	{
		// The faces are checked in a fixed order, so the first active one wins, and none active
		// gives an empty string.
		return ads.AdsGem.activeSelf ? "AdsGem" : ads.AdsMoney.activeSelf ? "AdsMoney" : ads.UnAdsGem.activeSelf ? "UnAdsGem" : ads.UnAdsMoney.activeSelf ? "UnAdsMoney" : "";
	}

	[Fact]
	public void OffersShowNotReadyAndATapGivesNothing()
	{
		QueryDialog();
		Dialog<DialogAds>();
		ShellManager shell = StartGame();
		UIAds ads = Offers(0);
		bool revived = false, skipped = false;
		shell.ShowDialogQuery(E_QuertyType.Revival, () => revived = true);
		Frames(1);
		Assert.Equal("UnAdsGem", Shown(ads));
		ads.GemAdsAction();
		DialogQuery revival = Popup<DialogQuery>();
		Assert.Equal("Spend 10 gems to revival?", revival.labelDes.text);
		Assert.False(revival.adsObj.activeSelf);
		Assert.True(revival.unAdsObj.activeSelf);
		Frames(11);
		revival.AdsAction();
		Frames(1);
		Assert.False(revived);
		Assert.Equal(10, AppManager.Instance.StoreManager.gameData.gemNum);

		// Closing the ad dialog runs the callback, so a close counts as a skip.
		shell.ShowDialogAds(() => skipped = true);
		Popup<DialogAds>().CloseAction();
		Assert.True(skipped);
	}

	[Theory]
	[InlineData(0, 0, 0, "UnAdsGem")]
	[InlineData(5, 0, 0, "UnAdsMoney")]
	[InlineData(5, 1, 0, "UnAdsGem")]
	[InlineData(0, 0, 1, "UnAdsMoney")]
	public void GemOfferUntilFiveGemAdsToday(int gemAds, int daysAgo, int flag, string shown)
	{
		GameData data = AppManager.Instance.StoreManager.gameData;
		data.AdsGemNum = gemAds;
		// A day number is the ticks divided by one day's ticks, minus daysAgo. With daysAgo 1 the
		// five gem ads count as yesterday's, so the gem offer shows again.
		data.AdsDay = DateTime.Now.Ticks / GlobeData.dayTime - daysAgo;
		StartGame();
		UIAds ads = Offers(flag);
		Frames(1);
		Assert.Equal(shown, Shown(ads));
	}

	[Theory]
	[InlineData(E_QuertyType.PassMission, 2, true)]
	[InlineData(E_QuertyType.PassClass, 3, false)]
	[InlineData(E_QuertyType.Revival, 3, true)]
	[InlineData(E_QuertyType.ExitMission, 0, false)]
	public void SkipOffersAnAdUntilThreeSkipsToday(E_QuertyType type, int skipAds, bool offered)
	{
		// Two skips today still offer the ad and three don't. In the revival and exit cases the
		// offer doesn't follow this count: revival offers at three and exit offers at zero.
		GameData data = AppManager.Instance.StoreManager.gameData;
		data.AdsSkipNum = skipAds;
		data.AdsDay = DateTime.Now.Ticks / GlobeData.dayTime;
		QueryDialog();
		StartGame().ShowDialogQuery(type, null);
		Frames(1);
		Assert.Equal(offered, Popup<DialogQuery>().unAdsObj.activeSelf);
	}
}
