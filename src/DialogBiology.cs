/*
 * Hosts a biology class: Set labels the dialog and hands itself to the manager, and confirming the
 * exit query ends the class through manager.Over(false).
 */
using UnityEngine;

public class DialogBiology : UIDialog
{
    public UILabel labelInfo;
    public BiologyManager manager;
    public void Set()
    {
        labelInfo.text = "Biology Class";
        manager.Init(this);
    }
    public void BackAction()
    {
        ShellManager.Instance.ShowDialogQuery(E_QuertyType.ExitBiology,ExitClass);
    }
    void ExitClass()
    {
        manager.Over(false);
    }
    public void ShowTutorial()
    {
        ShellManager.Instance.ShowDialogBiologyTutorial();
    }
}
