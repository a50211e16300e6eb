/*
 * Nearly pauses the game while shown, and CloseAction restores normal time before closing.
 */
using UnityEngine;


public class DialogTutorialRespect : UIDialog
{
    public void Set()
    {
        Time.timeScale = 0.000001f;
    } 

    public void CloseAction()
    {
        Time.timeScale = 1;
        this.Close();
    }
}
