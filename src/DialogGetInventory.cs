/*
 * Shows a newly gained item by hiding every other image. IsShow, stored by Set, decides whether
 * closing also calls UIPlaying's ShowInit before the dialog closes.
 */
using UnityEngine;

public class DialogGetInventory : UIDialog
{
    public AllInventory AllInventory;
    bool IsShow;
    public void Set(int id, bool IsShowInit)
    {
        IsShow = IsShowInit;
        AudioManager.Instance.PlaySound(SoundIds.Buy_succeed);
        for (int count = AllInventory.Imgs.Length,j=0; j < count; j++)
        {
            if (j != id)
            {
                AllInventory.Imgs[j].SetActiveRecursively(false);
            }
        }
    }

    public void CloseAcion()
    {
        if(IsShow)
        MonoInstance<UIPlaying>.Instance.ShowInit();
        this.Close();
    }
}
