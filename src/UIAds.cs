/*
 * Reward-ad buttons for gems or money. While IsShow is set, Update picks one of four buttons twice
 * a second from ad readiness and the gem-ad allowance. A tap plays an ad, and its callback grants
 * the reward, saves and refreshes the top menu.
 */
using UnityEngine;

public class UIAds : MonoBehaviour
{

    public GameObject AdsGem;
    public GameObject AdsMoney;

    public GameObject UnAdsGem;
    public GameObject UnAdsMoney;

    public bool IsShow;
    public int flag = 0; //0 正常 1全是money
    public void HideAll()
    {
        AdsGem.SetActive(false);
        AdsMoney.SetActive(false);
        UnAdsGem.SetActive(false);
        UnAdsMoney.SetActive(false);
    }
    float ftime = 1f;
    // Update is called once per frame
	void Update () {
        if (IsShow)
        {
            // Unscaled time keeps the 0.5 s refresh running even when a dialog slows
            // Time.timeScale; ftime starts at 1, so the first shown frame refreshes.
            ftime += Time.unscaledDeltaTime;
            if (ftime > 0.5f)
            {
                ftime = 0;
            }
            else
            {
                return;
            }
        }
        else
        {
            return;
        }
        // All four buttons are hidden first so exactly one ends up active. A ready ad picks an Ads
        // button and no ad an UnAds one, and gem wins only when CanShowGemAds allows it and flag
        // is not 1.
        HideAll();
        if (Platform.IsUnityAdsReady())
        {
            if (AppManager.Instance.StoreManager.gameData.CanShowGemAds() && flag != 1)
            {
                AdsGem.SetActive(true);
            }
            else
            {
                AdsMoney.SetActive(true);
            }
        }
        else
        {
            if (AppManager.Instance.StoreManager.gameData.CanShowGemAds() && flag != 1)
            {
                UnAdsGem.SetActive(true);
            }
            else
            {
                UnAdsMoney.SetActive(true);
            }
        }
    }

    void AddMoney()
    {
        ShellManager.Instance.ShowDialogGetInventory(31, false);//强制到add money 界面
        Platform.FlurryLogEventMap(FlurryTitle.View, "Money", " ");
        // The money reward is 100 per ad.
        AppManager.Instance.StoreManager.gameData.moneyNum += 100;
        AppManager.Instance.StoreManager.Save();
        AudioManager.Instance.PlaySound(SoundIds.Buy_succeed);
        ShellManager.Instance.TopMenu.Refresh();
    }
    void AddGem()
    {
        ShellManager.Instance.ShowDialogGetInventory(32, false);//强制到add gem 界面
         Platform.FlurryLogEventMap(FlurryTitle.View, "Gem", " ");
        // The gem reward is 1 gem per ad, also counted in AdsGemNum.
        AppManager.Instance.StoreManager.gameData.AdsGemNum++;
        AppManager.Instance.StoreManager.gameData.gemNum++;
        AppManager.Instance.StoreManager.Save();
        AudioManager.Instance.PlaySound(SoundIds.Buy_succeed);
        ShellManager.Instance.TopMenu.Refresh();
    }
    /// <summary>
    /// Ignored unless ProposeClick accepts the tap and an ad is ready; the reward is granted only
    /// in the ad's callback.
    /// </summary>
    public void MoneyAdsAction()
    {
        if (ShellManager.Instance.ProposeClick())
        {
            if (Platform.IsUnityAdsReady())
            {
                Platform.ShowUnityAds(AddMoney);
            }
        }
    }
    public void GemAdsAction()
    {
        if (ShellManager.Instance.ProposeClick())
        {
            if (Platform.IsUnityAdsReady())
            {
                Platform.ShowUnityAds(AddGem);
            }
        }
    }
}
