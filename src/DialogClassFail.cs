using System;
using UnityEngine;

/// <summary>
/// Class fail screen. num of 5 is shown as attempt 5, since the label is clamped to at most num+1 =
/// 5.
/// </summary>
public class DialogClassFail : UIDialog
{
    public UILabel labelName;
    public UISprite[] spritePro;//5个圆
    public GameObject progress;
    public GameObject[] BG;
    Action _Action;
    int id = 0;
    public void Set(Action action)
    {
        AudioManager.Instance.PlaySound(SoundIds.Challenge_failed);
        Platform.ShowFullScreenSmall();
        _Action = action;
        id = AppManager.Instance.ModeManager.ClassNum;//id用来区分哪个class,chemistry,
        int num=AppManager.Instance.StoreManager.gameData.ClassNum[id];//存储的数量
        int num2 = 0;
        if (num == 5)
        {
            num2 = 4;
        }
        else
        {
            num2=num; 
        }
        switch (id)
        {
            case 0:
                labelName.text = "CHEMISTRY "+(num2+1);
                break;
            case 1:
                labelName.text = "BIOLOGY " + (num2 + 1);
                break;
            case 2:
                labelName.text = "ENGLISH " + (num2 + 1);
                break;
            case 3:
                labelName.text = "BASKETBALL " + (num2 + 1);
                break;
        }
        // Pips up to num stay visible and pip num turns red. When num is 5 the loop never reaches
        // it, so no pip is marked red.
        for (int i = 0; i < 5; i++)
        {
            if (i <= num)//5个点
            {
                if (i == num)//第几个点
                {
                    spritePro[i].color = Color.red;//标记为错
                }
            }
            else
            {
                spritePro[i].gameObject.SetActiveRecursively(false);//隐藏
            }
        }
        if (AppManager.Instance.ModeManager.ClassFirstFail)
        {
            BG[0].SetActiveRecursively(true);
            BG[1].SetActiveRecursively(false);
        }
        else
        {
            BG[1].SetActiveRecursively(true);
            BG[0].SetActiveRecursively(false);
        }
    }
    public void CloseAction()
    {
        if (_Action != null)
        {
            _Action();//回调,让方法执行
        }
        Close();//直接关闭
    }

    public void ShowQuery()
    {
        ShellManager.Instance.ShowDialogQuery(E_QuertyType.PassClass, CallBack);
    }
    /// <summary>
    /// Skip succeeded: this dialog closes and time resumes here, because PassClass leaves timeScale
    /// alone.
    /// </summary>
    public void CallBack()
    {
        Close();
        Time.timeScale = 1f;
        AppManager.Instance.UpdateSkipClass();
    }
}
