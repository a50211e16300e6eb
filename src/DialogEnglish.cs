/*
 * Hosts an English class at a given level. Set starts the manager with the class paused, then
 * unpauses it after 3 seconds and hides the tutorial after 10. Both timers use Invoke with method
 * names, so renaming StartGame or HideTutorial breaks them. ShowTutorial reopens the tutorial only
 * when it is hidden and schedules another hide.
 */
using UnityEngine;

public class DialogEnglish : UIDialog
{
    public EnglishManager Manager;
    public GameObject tutorial;
    public void Set(int level)
    {
        Manager.Init(level,this);
        AppManager.Instance.ModeManager.ClassPasue = true;
        Invoke("HideTutorial", 10f);
        Invoke("StartGame",3);
    }
    public void BackAction()
    {
        ShellManager.Instance.ShowDialogQuery(E_QuertyType.ExitEnglish, ExitClass);
    }
    void ExitClass()
    {
        Manager.Over(false);//直接让游戏结束
    }

    public void ShowTutorial()
    {
        if (!tutorial.gameObject.active)
        {
            tutorial.gameObject.SetActiveRecursively(true);
            Invoke("HideTutorial", 10f);
        }
    }
    public void HideTutorial()
    {
        tutorial.gameObject.SetActiveRecursively(false);
    }
    public void StartGame()
    {
        AppManager.Instance.ModeManager.ClassPasue = false;
    }
}
