/*
 * Pauses the class while the tutorial is open; closing lifts the pause and restores the normal
 * time scale before closing.
 */
using UnityEngine;

public class DialogClassTutorial : UIDialog
{
    public void Set()
    {
        AppManager.Instance.ModeManager.ClassPasue = true;//课堂暂停
    }
    public void CloseAction()
    {
        AppManager.Instance.ModeManager.ClassPasue = false;
        Time.timeScale = 1f;
        Close();
    }
}
