/*
 * Wraps a MissionEnd panel and, on close, picks the next screen from the level-up, gift and unlock
 * state.
 */
using System;
using UnityEngine;

public class DialogMissionEnd : UIDialog {
    public MissionEnd missionEnd;

    Action _action;

    public void Set(int level, E_TaskType type, Action action)
    {
        _action = action;
        missionEnd.Set(level, type);
    }
    public void CloseAction()
    {
        // Both pending flags are cleared first, so only this mission's result decides what
        // DialogLevelUp shows after it.
        AppManager.Instance.ShowGetWeaponNum = -1;
        AppManager.Instance.ShowUnLockCollect = false;
        if (AppManager.Instance.IsShowLevelUp)//如果显示升级
        {
            // On level-up the gift or unlock is not shown here but stored, and DialogLevelUp shows
            // it when it closes.
            if(missionEnd.giftLevel0||missionEnd.giftLevel2||missionEnd.giftLevel5)
            {
                AppManager.Instance.ShowGetWeaponNum = missionEnd.giftNum;
            }
            else if (AppManager.Instance.ModeManager.MainNum==GlobeData.UnLockCollect)
            {
              AppManager.Instance.ShowUnLockCollect = true;
            }
            ShellManager.Instance.ShowDialogLevelUp();
        }
        else if(missionEnd.giftLevel0||missionEnd.giftLevel2||missionEnd.giftLevel5)
        {
            AppManager.Instance.ShowGetWeaponNum = missionEnd.giftNum;
            
            ShellManager.Instance.ShowDialogGetInventory(missionEnd.giftNum, true);
        }
        else if(AppManager.Instance.ModeManager.MainNum==GlobeData.UnLockCollect)
        {
            ShellManager.Instance.ShowDialogUnLockCollect();
        }
        else
        {
            
            AfterEnd();
        }
        Player.Instance.SetActive();
        Close();
    }
    void AfterEnd()
    {
        if (_action != null)
        {
            _action();
        }
       
    }
}
