/*
 * A settings dialog with three on/off toggles for music, sound and notifications, each drawn as a
 * knob moved between x = -10 (off) and x = 10 (on). Set hides the feature view and places the
 * knobs from the stored settings. Each click flips the stored flag and moves its knob. CloseAction
 * saves, then restores the feature view unless a buy menu is showing.
 */
using UnityEngine;

public class DialogSetting : UIDialog
{
    public GameObject buttonClose;//关闭按钮
    public GameObject buttonCredits;//credits按钮

    public Transform buttonMusic;
    public Transform buttonSound;
    public Transform buttonNotification;
    /// <summary>
    /// The off and on knob positions; every toggle method uses these same two vectors.
    /// </summary>
    Vector3 v3Off = new Vector3(-10, 0, 0);
    Vector3 v3On = new Vector3(10, 0, 0);

    public void Set()
    {
        Platform.HideFeatureView();

        if (AppManager.Instance.StoreManager.settingData.music)
        {
            buttonMusic.localPosition = v3On;
        }
        else
        {
            buttonMusic.localPosition = v3Off;
        }
        if (AppManager.Instance.StoreManager.settingData.sound)
        {
            buttonSound.localPosition = v3On;
        }
        else
        {
            buttonSound.localPosition = v3Off;
        }
        if (AppManager.Instance.StoreManager.settingData.notification)
        {
            buttonNotification.localPosition = v3On;
        }
        else
        {
            buttonNotification.localPosition = v3Off;
        }
        // The colliders are reset in UpdateButton only after the controller reports that bring-in
        // is complete.
        controller.OnBringInComplete += UpdateButton; //刷新按钮
    }
    public void CloseAction()
    {//setting界面的关闭按钮
        // The feature view hidden in Set comes back only when no buy menu is up.
        if (!ShellManager.Instance.IsBuyMenu())
        {
            Platform.ShowFeatureView();
        }
        // Toggle changes are held in settingData in memory, and this dialog writes them to storage
        // here.
        AppManager.Instance.StoreManager.Save();
        Close();
    }

    /// <summary>
    /// Unlike music and sound, the notification toggle also tells the platform at once.
    /// </summary>
    public void NotificationClick()
    {//通知
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        if (AppManager.Instance.StoreManager.settingData.notification)
        {
            AppManager.Instance.StoreManager.settingData.notification = false;
            buttonNotification.localPosition = v3Off;
            Platform.SetNotificationStatus(false);
        }
        else
        {
            AppManager.Instance.StoreManager.settingData.notification = true;
            buttonNotification.localPosition = v3On;
            Platform.SetNotificationStatus(true);
        }
    }
    public void MusicClick()
    {//音乐
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        if (AppManager.Instance.StoreManager.settingData.music)
        {
            AppManager.Instance.StoreManager.settingData.music = false;
            buttonMusic.localPosition = v3Off;
        }
        else
        {
            AppManager.Instance.StoreManager.settingData.music = true;
            buttonMusic.localPosition = v3On;
        }
    }
    public void SoundClick()
    {//音效
        AudioManager.Instance.PlaySound(SoundIds.Button_click);
        if (AppManager.Instance.StoreManager.settingData.sound)
        {
            AppManager.Instance.StoreManager.settingData.sound = false;
            buttonSound.localPosition = v3Off;
        }
        else
        {
            AppManager.Instance.StoreManager.settingData.sound = true;
            buttonSound.localPosition = v3On;
        }
    }

    public void CreditsAction()
    {
        ShellManager.Instance.ShowDialogCredits();
    }
    /// <summary>
    /// Disables and re-enables the BoxCollider of the close, music, sound, notification and credits
    /// buttons in that order. Each of these objects needs a BoxCollider, or GetComponent returns
    /// null and this throws.
    /// </summary>
    void UpdateButton(ControlStateController control) //刷新按钮
    {
        buttonClose.GetComponent<BoxCollider>().enabled = false;
        buttonClose.GetComponent<BoxCollider>().enabled = true;

        buttonMusic.GetComponent<BoxCollider>().enabled = false;
        buttonMusic.GetComponent<BoxCollider>().enabled = true;

        buttonSound.GetComponent<BoxCollider>().enabled = false;
        buttonSound.GetComponent<BoxCollider>().enabled = true;

        buttonNotification.GetComponent<BoxCollider>().enabled = false;
        buttonNotification.GetComponent<BoxCollider>().enabled = true;

        buttonCredits.GetComponent<BoxCollider>().enabled = false;
        buttonCredits.GetComponent<BoxCollider>().enabled = true;
    }
}
