/*
 * Set resets the RocketManager with this dialog, and exiting asks for confirmation through a query
 * before calling Over.
 */
using UnityEngine;

public class DialogRocketCar:UIDialog
{
    public RocketManager Manager;

    public void Set()
    {
        Manager.Reset(this);
    }

    public void ShowDialogClose()
    {
        ShellManager.Instance.ShowDialogQuery(E_QuertyType.ExitCar, CloseYes);
    }

    void CloseYes()
    {
       Manager.Over();
    }
}
