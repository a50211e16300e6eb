/*
 * Shows a finished car run's score beside the stored best score; on closing it runs the caller's
 * callback, if one was given, and then closes.
 */
using System;
using UnityEngine;

public class DialogCarEnd : UIDialog
{
    public UILabel labelScore;
    public UILabel labelBestScore;
    Action _CloseAction;
    public void Set(int score, Action action)
    {
        _CloseAction = action;
        labelScore.text = score.ToString();
        labelBestScore.text = AppManager.Instance.StoreManager.gameData.GameHighestScore.ToString();
    }
    public void CloseAction()
    {
        if (_CloseAction != null)
        {
            _CloseAction();
        }
        Close();
    }
}
