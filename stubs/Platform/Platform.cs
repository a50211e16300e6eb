// Stands in for the native bridge Platform (ads, billing, analytics, daily bonus, notifications):
// no ad is ever ready, billing answers unpaid, and the rest only writes to Debug.Log.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Platform
{
	// Pack sizes by billing id: 0-5 cash packs, 6-11 gem packs.
	public static int[] coinCount = { 1000, 5500, 12000, 26000, 70000, 150000, 10, 55, 120, 260, 700, 1500 };
	// The six price tiers, which DialogPurchase shows for both currencies.
	public static string[] moneyNum =
	{
		"$0.99", "$4.99", "$9.99", "$19.99", "$49.99", "$99.99",
	};

	const string BonusCountKey = "Platform.BonusCount";
	const string BonusDayKey = "Platform.BonusDay";

	static HashSet<int> paid = new HashSet<int>();

	// For tests only: the next Billing call for this id is answered as paid.
	public static void SetPaid(int id)
	{
		paid.Add(id);
	}

	// The callback runs only for a purchase a test has set paid; otherwise billing answers unpaid.
	public static void Billing(int id, Action callback)
	{
		Debug.Log("Platform.Billing " + id);
		if (paid.Remove(id) && callback != null)
		{
			callback();
		}
	}

	public static bool IsUnityAdsReady()
	{
		return false;
	}

	// No ad is shown, so the reward never runs.
	public static void ShowUnityAds(Action reward)
	{
		Debug.Log("Platform.ShowUnityAds: no ad ready");
	}

	public static void FlurryLogEventMap(string title, string eventName, string value)
	{
		Debug.Log("Flurry " + title + " " + eventName + " " + value);
	}

	// Days since 0001-01-01 by this machine's clock; each calendar day one bonus.
	static int Today()
	{
		return (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay);
	}

	// The day index to claim today (the claims so far), or -1 once today's bonus is claimed.
	public static int GetBonusCount()
	{
		if (PlayerPrefs.GetInt(BonusDayKey, -1) == Today())
		{
			return -1;
		}
		return PlayerPrefs.GetInt(BonusCountKey, 0);
	}

	// The day index of the last claim.
	public static int GetBonusAlreadyGot()
	{
		return PlayerPrefs.GetInt(BonusCountKey, 0) - 1;
	}

	// Claims today's bonus.
	public static void SetBonusCount()
	{
		PlayerPrefs.SetInt(BonusCountKey, PlayerPrefs.GetInt(BonusCountKey, 0) + 1);
		PlayerPrefs.SetInt(BonusDayKey, Today());
		PlayerPrefs.Save();
	}

	// Seconds since 1970 by this machine's clock (-1 would mean no time known).
	public static long GetServerTime()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	// Time left on the fake loading screen; that screen only logs, so none.
	public static long GetTimeLeft()
	{
		return 0;
	}

	// This machine is no phone, so its model is unknown.
	public static string GetPhoneModel()
	{
		return null;
	}

	public static void SetNotificationStatus(bool on)
	{
		Debug.Log("Platform.SetNotificationStatus " + on);
	}

	public static void ToastShort(string text)
	{
		Debug.Log("Platform.ToastShort " + text);
	}

	public static void Rating()
	{
		Debug.Log("Platform.Rating");
	}

	public static void ShowMoreGames()
	{
		Debug.Log("Platform.ShowMoreGames");
	}

	public static void ShowFeatureView()
	{
		Debug.Log("Platform.ShowFeatureView");
	}

	public static void HideFeatureView()
	{
		Debug.Log("Platform.HideFeatureView");
	}

	public static void ShowFullScreenSmall()
	{
		Debug.Log("Platform.ShowFullScreenSmall");
	}

	public static void ShowFullScreenExitSmall()
	{
		Debug.Log("Platform.ShowFullScreenExitSmall");
	}

	public static void HideFullScreenSmall()
	{
		Debug.Log("Platform.HideFullScreenSmall");
	}

	public static void HideFakeLoading()
	{
		Debug.Log("Platform.HideFakeLoading");
	}
}
