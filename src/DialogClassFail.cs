using System;
using UnityEngine;

/// <summary>
/// Class fail screen. The title shows classNum+1, capped at 5, so a classNum of 5 is also shown as
/// attempt 5.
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
        int classNum=AppManager.Instance.StoreManager.gameData.ClassNum[id];//存储的数量
        int titleIndex = 0;
        if (classNum == 5)
        {
            titleIndex = 4;
        }
        else
        {
            titleIndex=classNum; 
        }
        switch (id)
        {
            case 0:
                labelName.text = "CHEMISTRY "+(titleIndex+1);
                break;
            case 1:
                labelName.text = "BIOLOGY " + (titleIndex + 1);
                break;
            case 2:
                labelName.text = "ENGLISH " + (titleIndex + 1);
                break;
            case 3:
                labelName.text = "BASKETBALL " + (titleIndex + 1);
                break;
        }
        // Pips up to classNum stay visible and pip classNum turns red. When classNum is 5 the loop
        // never reaches it, so no pip is marked red.
        for (int i = 0; i < 5; i++)
        {
            if (i <= classNum)//5个点
            {
                if (i == classNum)//第几个点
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
