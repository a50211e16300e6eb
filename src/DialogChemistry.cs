/*
 * Hosts a chemistry class at a given level: Set starts the manager with this dialog, and
 * confirming the exit query ends the class through manager.Over(false).
 */
using UnityEngine;

public class DialogChemistry : UIDialog
{
    public UILabel labelInfo;
    public ChemistryManager manager;

    public void Set(int level)
    {
        manager.Init(level,this);
    }
    public void BackAction()
    {
        ShellManager.Instance.ShowDialogQuery(E_QuertyType.ExitChemistry,ExitClass);
    }
    void ExitClass()
    {
        manager.Over(false);
    }
    public void ShowTutorial()
    {
        ShellManager.Instance.ShowDialogChemistryTutorial();
    }
}
