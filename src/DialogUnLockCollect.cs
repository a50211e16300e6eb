/*
 * On close, calls UIPlaying's ShowInit and GameManager's InitCollect, then closes.
 */
using UnityEngine;

public class DialogUnLockCollect : UIDialog
{
    public void CloseAction()
    {
        MonoInstance<UIPlaying>.Instance.ShowInit();
        GameManager.Instance.InitCollect();
        this.Close();
    }
}
