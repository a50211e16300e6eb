/*
 * A confirmation dialog for an action chosen by E_QuertyType: buying a collectible, exiting a
 * mode, skipping a class or mission, reviving, drinking or rating. Set fills the text and keeps
 * the yes callback. YesAction either runs that callback directly or hands AppManager a completion
 * method, which is SkipAction, AfterDrink or AfterBuyCollect. Update shows ad buttons for skip and
 * revive queries, and AdsAction routes a watched ad into the same completion path.
 */
using UnityEngine;
using System;
public class DialogQuery : UIDialog
{
    public UILabel labelName;

    public UILabel labelDes;
    public GameObject adsObj;

    public GameObject unAdsObj;

    Action _YesAction;

    E_QuertyType type;
    /// <summary>
    /// Used only by BuyCollect and set by the id overload of Set.
    /// </summary>
    int collectId=0;
    /// <summary>
    /// This purchase overload leaves Time.timeScale unchanged, unlike the typed overload.
    /// </summary>
    public void Set(int id, Action action)
    {
        collectId = id;
        _YesAction = action;
        type = E_QuertyType.BuyCollect;
        labelDes.text = "Spend 200 gems to buy this Weapon?";
        labelName.text = "Purchase";
    }
    public void Set(E_QuertyType type,Action action)
    {
       
        _YesAction = action;
        // A time scale near zero nearly freezes the game behind the dialog. AfterDrink and the
        // fallback branches of YesAction and NoAction set it back to 1.
        Time.timeScale = 0.0001f;
        this.type = type;
        switch (type)
        {
            case E_QuertyType.ExitCar:
                labelDes.text = "Exit game wont rebeck the entry fee, are you sure?";
                labelName.text = "Exit";
                break;
            case E_QuertyType.ExitChemistry:
                // For chemistry, biology and English the class is marked not done as soon as the
                // query opens, before any answer; basketball does this in YesAction instead.
                AppManager.Instance.ModeManager.ClassDone = false;
                labelDes.text = "Exit this Chemistry Class, are you sure?";
                labelName.text = "Exit";
               
                break;
            case E_QuertyType.ExitBiology:
                AppManager.Instance.ModeManager.ClassDone = false;
                labelDes.text = "Exit this Biology Class, are you sure?";
                labelName.text = "Exit";
                break;
            case E_QuertyType.ExitEnglish:
                AppManager.Instance.ModeManager.ClassDone = false;
                labelDes.text = "Exit this English Class, are you sure?";
                labelName.text = "Exit";
                break;
            case E_QuertyType.ExitBasketball:
                labelDes.text = "Exit Basketball Class, are you sure?";
                labelName.text = "Exit";
                break;
            case E_QuertyType.PassMission:
                labelDes.text = "Spend 10 gems to skip the Mission?";
                labelName.text = "Complete Mission";
                break;
            case E_QuertyType.PassClass:
                labelDes.text = "Spend 10 gems to skip the Class?";
                labelName.text = "Complete Class";
                break;
            case E_QuertyType.Revival:
                labelDes.text = "Spend 10 gems to revival?";
                labelName.text = "Revival";
                break;
            case E_QuertyType.Drink:
                labelDes.text = "Do you want to recover all your HP with 250 cash?";
                labelName.text = "Drink";
             
                break;
            case E_QuertyType.ExitMission:
                labelDes.text = "Exit Mission wont get reward, are you sure?";
                labelName.text = "Exit";
                break;
        }
    }
    /// <summary>
    /// Completion for skips and revival: it runs the callback, refreshes the top menu, then closes.
    /// </summary>
    public void SkipAction()
    {
        if (_YesAction != null)
        {
            _YesAction();
        }
        ShellManager.Instance.TopMenu.Refresh();
        Close();
    }
    public void AfterDrink()
    {
        Time.timeScale = 1f;
        ShellManager.Instance.TopMenu.Refresh();
        if (_YesAction != null)
        {
            _YesAction();
        }
        Close();
    }
    public void AfterBuyCollect()
    {
        if (_YesAction != null)
        {
            _YesAction();
        }
        Close();
    }
    /// <summary>
    /// BuyCollect, Drink, PassClass, PassMission and Revival hand a completion method to AppManager
    /// and leave the dialog open until it is called; the other types close at once.
    /// </summary>
    public void YesAction()
    {
        if (type == E_QuertyType.BuyCollect)
        {
            AppManager.Instance.BuyCollect(collectId, AfterBuyCollect);
        }
        else if (type == E_QuertyType.ExitBasketball)
        {
            AppManager.Instance.ModeManager.ClassDone = false;
            AppManager.Instance.UpdateClassData();
            GameManager.Instance.GameComponentMode.BasketballClassFail();
            Close();
        }
        else if (type == E_QuertyType.ExitMission)
        {

            GameManager.Instance.GameComponentMode.MissionFailInUI();
            Close();
        }
        else if (type == E_QuertyType.Rate)
        {
            if (_YesAction != null)
            {
                _YesAction();
            }
            Close();
        }
        else if (type == E_QuertyType.Drink)//Drink
        {
            AppManager.Instance.Drink(AfterDrink);
        }
        else if (type == E_QuertyType.PassClass)
        {
            AppManager.Instance.SkipClass(SkipAction, false);//Class
        }
        else if (type == E_QuertyType.PassMission)
        {
            AppManager.Instance.SkipMission(SkipAction, false);//Mission
        }
        else if (type == E_QuertyType.Revival)
        {
            AppManager.Instance.RevivalPlayer(SkipAction, false);//Revival
        }
        else
        {
            Time.timeScale = 1f;
            if (_YesAction != null)
            {
                _YesAction();
            }
            Close();
        }
    }

    public void NoAction()
    {
        // BuyCollect, PassClass, PassMission, Rate and Revival only close; every other type also
        // restores the time scale to 1.
        if (type == E_QuertyType.BuyCollect)
        {
           

            Close();
        }
        else if (type == E_QuertyType.PassClass)
        {

            Close();
        }
        else if (type == E_QuertyType.PassMission)
        {

            Close();
        }
        else if (type == E_QuertyType.Rate)
        {

            Close();
        }
        else if (type == E_QuertyType.Revival)
        {

            Close();
        }
        else
        {
            Time.timeScale = 1f;
            Close();
        }
    }
    /// <summary>
    /// fTime starts at 1, so the first Update refreshes the ad buttons at once and then every 0.5
    /// s.
    /// </summary>
    float fTime=1f;
    void Update()
    {
        fTime += Time.deltaTime;
        if (fTime > 0.5f)
        {
            fTime = 0;
            // Skip queries show an ad button only while CanShowSkipAds allows it; revival does not
            // check that.
            if ((type == E_QuertyType.PassClass || type == E_QuertyType.PassMission) && AppManager.Instance.StoreManager.gameData.CanShowSkipAds())
            {
                if (Platform.IsUnityAdsReady())
                {
                    adsObj.SetActive(true);
                    unAdsObj.SetActive(false);
                }
                else
                {
                    adsObj.SetActive(false);
                    unAdsObj.SetActive(true);
                }
            }
            else if (type == E_QuertyType.Revival)
            {
                if (Platform.IsUnityAdsReady())
                {
                    adsObj.SetActive(true);
                    unAdsObj.SetActive(false);
                }
                else
                {
                    adsObj.SetActive(false);
                    unAdsObj.SetActive(true);
                }
            }
            else if (adsObj != null)
            {
                adsObj.SetActive(false);
                unAdsObj.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Runs after the ads dialog and skips with true, where YesAction passes false.
    /// </summary>
    void PassAction()
    {
        if (type == E_QuertyType.PassClass)
        {
            AppManager.Instance.SkipClass(SkipAction, true);
        }
        else if (type == E_QuertyType.PassMission)
        {
            AppManager.Instance.SkipMission(SkipAction, true);
        }
    }
    /// <summary>
    /// Callback from a watched ad: revival completes at once, while skips go through the ads dialog
    /// first, with PassAction.
    /// </summary>
    void AdYesAction()
    {
        if (type == E_QuertyType.Revival)
        {
            AppManager.Instance.RevivalPlayer(SkipAction, true);
        }
        else
        {
            ShellManager.Instance.ShowDialogAds(PassAction);
        }
    }
    public void AdsAction()
    {
        if (ShellManager.Instance.ProposeClick())
        {
            if (Platform.IsUnityAdsReady())
            {
                Platform.ShowUnityAds(AdYesAction);
            }
        }
        
    }
}
