/*
 * Shows the level-up summary: the step from the previous level and each property's old value and
 * gain. It also refills health. On close it opens whichever follow-up DialogMissionEnd or
 * DialogClassEnd queued in AppManager.
 */
using UnityEngine;

public class DialogLevelUp : UIDialog
{
    /* 级别
     * str
     * sta
     * ch
     * shot
     */
    public UILabel labelLevel;

    public UILabel[] labelName;
    public void Set()
    {
        int level = AppManager.Instance.GetExpLevel();
        // The previous level is shown as level - 1, so the text assumes exactly one level was
        // gained: level 5 reads Lv.4-> Lv.5.
        labelLevel.text = "Lv." + (level-1) + "-> Lv." + level;//显示当前级别

        int oldPro = 0;
        int disPro = 0;
        oldPro=AppManager.Instance.GetOldPlayerProperty(E_PlayerProperty.Attack);//哪一种属性
        disPro = AppManager.Instance.GetDisPlayerProperty(E_PlayerProperty.Attack);//增加多少
        labelName[0].text = "Strength";
        // [00FF00]...[-] is inline colour markup that turns the gain green, so old 30 with gain 5
        // reads 30(+5). Each labelName entry needs a child named Label.
        labelName[0].transform.Find("Label").GetComponent<UILabel>().text = oldPro + "([00FF00]+" + disPro + "[-])";//显示的文字

        oldPro = AppManager.Instance.GetOldPlayerProperty(E_PlayerProperty.Energy);
        disPro = AppManager.Instance.GetDisPlayerProperty(E_PlayerProperty.Energy);
        labelName[1].text = "Stamina";
        labelName[1].transform.Find("Label").GetComponent<UILabel>().text = oldPro + "([00FF00]+" + disPro + "[-])";

        oldPro = AppManager.Instance.GetOldPlayerProperty(E_PlayerProperty.Charm);
        disPro = AppManager.Instance.GetDisPlayerProperty(E_PlayerProperty.Charm);
        labelName[2].text = "Charm";
        labelName[2].transform.Find("Label").GetComponent<UILabel>().text = oldPro + "([00FF00]+" + disPro + "[-])";

        oldPro = AppManager.Instance.GetOldPlayerProperty(E_PlayerProperty.Shot);
        disPro = AppManager.Instance.GetDisPlayerProperty(E_PlayerProperty.Shot);
        labelName[3].text = "Shoot";
        labelName[3].transform.Find("Label").GetComponent<UILabel>().text = oldPro + "([00FF00]+" + disPro + "[-])";
        //满血
        Player.Instance.Owner.BlackBoard.Health = Player.Instance.Owner.BlackBoard.RealMaxHealth;
    }
    public void CloseAction()
    {
        // A ShowGetWeaponNum of -1 means no weapon is waiting. The weapon dialog takes precedence
        // over the unlock dialog, and play resumes through UIPlaying.ShowInit only when neither is
        // pending.
        if(AppManager.Instance.ShowGetWeaponNum!=-1)//如果对应的武器不是-1，则显示获得武器界面
        {
            ShellManager.Instance.ShowDialogGetInventory(AppManager.Instance.ShowGetWeaponNum, true);
        }
        else if(AppManager.Instance.ShowUnLockCollect)//如果在mission 里面没有拿武器，则显示解锁收藏界面
        {
            ShellManager.Instance.ShowDialogUnLockCollect();
        }
        else
        {
            MonoInstance<UIPlaying>.Instance.ShowInit();
        }
        Close();
    }
}
