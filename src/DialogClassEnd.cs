/*
 * Shows the win screen for one of four classes, indexed 0 chemistry, 1 biology, 2 English and 3
 * basketball. Set plays the win sound and fills the progress pips from the stored class count.
 * Unless the reward type is 4, it also draws the matching player property bar, with the reward
 * gain in a second sprite. CloseAction either routes to the level-up dialog or runs the stored
 * callback, then closes.
 */
using System;
using UnityEngine;

public class DialogClassEnd :UIDialog
{
    public UILabel labelName;
    public GameObject[] spriteProgress;

    public UISprite spriteProp;
    public UISprite spriteAdd;
    public GameObject propObj;
    public GameObject expObj;
    public UILabel labelProName;
    public UILabel labelProNum;

    Action _Action;

    int len=160;
    int h = 8;
    public void Set(int id,Action action)
    {
        AudioManager.Instance.PlaySound(SoundIds.Challenge_succeed);//胜利音符
        Platform.ShowFullScreenSmall();
        _Action = action;
        // id also indexes the stored ClassNum array; an id outside 0..3 leaves the title and the
        // property name unchanged and pro at 0.
        int classNum=AppManager.Instance.StoreManager.gameData.ClassNum[id];
        switch (id)
        {
            case 0:
                labelName.text="CHEMISTRY";
                break;
            case 1:
                labelName.text = "BIOLOGY";
                break;
            case 2:
                labelName.text = "ENGLISH";
                break;
            case 3:
                labelName.text = "BASKETBALL";
                break;
        }
        // Pip i is shown only while i < classNum, so classNum 3 lights pips 0, 1 and 2;
        // spriteProgress needs at least five entries.
        for (int i = 0; i < 5; i++)
        { 
            if(i<classNum)
            {
                spriteProgress[i].SetActiveRecursively(true);
            }
            else
            {
                spriteProgress[i].SetActiveRecursively(false);
            }
        }
        // Reward type 4 keeps the experience panel and hides the property panel; any other type
        // does the reverse.
        if (AppManager.Instance.ClassRewardType == 4)
        {
            propObj.SetActiveRecursively(false);
        }
        else
        {
            expObj.SetActiveRecursively(false);
            int pro = 0;
            switch (id)
            { 
                case 0:
                    labelProName.text = "Stamina";
                    pro = AppManager.Instance.GetPlayerProperty(E_PlayerProperty.Energy);
                    break;
                case 1:
                    labelProName.text = "Strength";
                    pro = AppManager.Instance.GetPlayerProperty(E_PlayerProperty.Attack);
                    break;
                case 2:
                    labelProName.text = "Charm";
                    pro = AppManager.Instance.GetPlayerProperty(E_PlayerProperty.Charm);
                    break;
                case 3:
                    pro = AppManager.Instance.GetPlayerProperty(E_PlayerProperty.Shot);
                    labelProName.text = "Shoot";
                    break;
            }
            // pro already includes the reward, so the old value is pro - rewardNum. A bar 160 px
            // wide stands for 100 points: pro 50, rewardNum 10 gives an old width of 64 and a gain
            // of 16 starting at x = 64.
            int rewardNum = AppManager.Instance.ClassRewardNum;
            int oldPro = pro - rewardNum;
            print(oldPro +" "+rewardNum+" "+pro);
            int oldLen = (int)(oldPro / 100f * len);
            // The old bar is kept between 5 and 160 px so a small old value still shows: oldPro 2
            // gives 3, which is raised to 5.
            oldLen = Mathf.Clamp(oldLen, 5, len);//原属性的len
            spriteProp.SetDimensions(oldLen, h);//原来属性宽度
            int addLen = (int)(rewardNum / 100f * len);//现在属性的len
            spriteAdd.SetDimensions(addLen, h);//现在属性宽度
            spriteAdd.transform.localPosition = new Vector3(oldLen,0,0);//从哪里开始增加进度条
            labelProNum.text = oldPro + "([00FF00]+" + rewardNum + "[-])";
        }
    }
    public void AfterEnd()
    {
        if (_Action != null)
        {
            _Action();
        }
    }
    public void CloseAction()
    {
        // On level-up both pending follow-ups are cleared, so DialogLevelUp's close goes straight
        // back to play; the stored callback is not run on this path.
        if (AppManager.Instance.IsShowLevelUp)//提高级别
        {
            AppManager.Instance.ShowGetWeaponNum = -1;
            AppManager.Instance.ShowUnLockCollect = false;
            ShellManager.Instance.ShowDialogLevelUp();
        }
        else
        {
            AfterEnd();
        }
        Close();
    }
}
