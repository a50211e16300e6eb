using UnityEngine;

/// <summary>
/// SetOpen and SetClose move the button and label between two fixed layouts; Hide only restores the
/// closed layout and does not close the dialog.
/// </summary>
public class DialogExitGame : UIDialog
{
    public Transform button;

    public Transform label;
    /// <summary>
    /// Opens the small full-screen view beside the dialog, in the layout that leaves room for it.
    /// </summary>
    public void Setup()
    {
        Platform.ShowFullScreenSmall();
        SetOpen();
    }
    public void SetOpen()
    {
        button.localPosition = new Vector3(0, -180, 0);
        label.localPosition = new Vector3(0, 170, 0);
    }
    public void SetClose()
    {
        button.localPosition = new Vector3(0, -10, 0);
        label.localPosition = new Vector3(0, 60, 0);
    }


    public void YesAction()
    {
        Application.Quit();
    }

    /// <summary>
    /// Hides the small full-screen view before closing, so answering no leaves no platform overlay
    /// on screen.
    /// </summary>
    public void NoAction()
    {
        Platform.HideFullScreenSmall();
        Close();
    }
    public void ShowMoreGames()
    {
        Platform.ShowMoreGames();
    }

    public void Hide()
    {
        SetClose();
    }
}
