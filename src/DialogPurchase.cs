/*
 * Lists six currency packs for sale, configured by Setup for either hard or soft currency. Soft
 * mode reads pack data and assigns MoneyItem ids from entries 6 to 11 of the Platform tables, and
 * hard mode uses entries 0 to 5, so a shown pack and the pack it buys share one index. Each
 * MoneyItem gets BuyCallBack, which logs the sale, refreshes the top bar and updates the
 * vending-machine dialog if one was passed in.
 */
using UnityEngine;

public class DialogPurchase : UIDialog
{
    /// <summary>
    /// These are the analytics labels read by BuyCallBack, with FlurrySecond appended after
    /// success.
    /// </summary>
    public static string FlurrySecond;
    public static string FlurryFirst = FlurryEvent.Direct;

    public UILabel labelName;
    public UILabel[] labelNum;
    public UILabel[] labelPrice;
    public GameObject[] spriteGem;
    public GameObject[] spriteMoney;
    public GameObject[] buttonBuy;
    public GameObject buttonClose;
    UIAds ads;
    DialogVendingMachine dialog;
    string strFlurry;
    public void Setup(ECurrencyType currencyType, DialogVendingMachine dialog)
    {
        ads = GetComponent<UIAds>();
        this.dialog = dialog;
        ads.IsShow = true;
        
        // The ads component gets flag 1 for hard currency and flag 2 for soft currency.
        if (currencyType == ECurrencyType.HARD)
        {
            ads.flag = 1; 
            
        }
        else if (currencyType == ECurrencyType.SOFT)
        {
            ads.flag = 2;
        }
        Platform.HideFeatureView();
        for (int i = 0; i < 6; i++)
        {
            this.labelPrice[i].text = Platform.moneyNum[i];
            if (currencyType == ECurrencyType.SOFT)
            {
                this.labelNum[i].text = Platform.coinCount[i+6].ToString();
            }
            else
            {
               
                this.labelNum[i].text = Platform.coinCount[i].ToString();
            }
        }
        // Soft currency keeps the gem icons and the GEMS title, while hard currency keeps the
        // money icons and the CASH title.
        if (currencyType == ECurrencyType.SOFT)
        {
            for (int i = 0; i < 6; i++)
            {
                this.spriteMoney[i].SetActiveRecursively(false);
            }
            labelName.text = "GEMS";
        }
        else
        {
            this.labelName.text = "CASH";
            for (int i = 0; i < 6; i++)
            {
                this.spriteGem[i].SetActiveRecursively(false);
            }
        }
        if (currencyType == ECurrencyType.SOFT)
        {
            for (int i = 0; i < 6; i++)
            {
                buttonBuy[i].GetComponent<MoneyItem>().id = i + 6;
                buttonBuy[i].GetComponent<MoneyItem>().callBack = BuyCallBack;
            }
        }
        else
        {
            for (int i = 0; i < 6; i++)
            {
                buttonBuy[i].GetComponent<MoneyItem>().id = i;
                buttonBuy[i].GetComponent<MoneyItem>().callBack = BuyCallBack;
            }
        }
        this.controller.OnBringInComplete += UpdateButton;
    }

    void UpdateButton(ControlStateController control)
    {
        for (int i = 0; i < 6; i++)
        {
            buttonBuy[i].GetComponent<BoxCollider>().enabled = false;
            buttonBuy[i].GetComponent<BoxCollider>().enabled = true;
        }
        buttonClose.GetComponent<BoxCollider>().enabled = false;
        buttonClose.GetComponent<BoxCollider>().enabled = true;
    }
    void BuyCallBack()
    {
        Platform.FlurryLogEventMap(FlurryTitle.ChargeSoure, FlurryFirst, "success" + FlurrySecond);
        AudioManager.Instance.PlaySound(SoundIds.Buy_succeed);
        ShellManager.Instance.TopMenu.Refresh();
        // dialog is null when Setup was given no vending machine.
        if (dialog != null)
        {
            this.dialog.labelMoney.text = AppManager.Instance.StoreManager.gameData.moneyNum.ToString();
        }
    }
    /// <summary>
    /// Closing brings the feature view back only when the buy menu is not showing, and the
    /// ShellManager null check guards that step.
    /// </summary>
    public void CloseAction()
    {
        this.Close();
        if (ShellManager.Instance != null)
        {
            if (!ShellManager.Instance.IsBuyMenu())
            {

                Platform.ShowFeatureView();
            }
        }
    }
}
