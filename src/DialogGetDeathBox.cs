/*
 * Plays the purchase sound and shows a received item with its count. Every image except the given
 * id is hidden, and the caller's dismiss handler is attached to the bring-in event.
 */
using System;
using UnityEngine;

public class DialogGetDeathBox : UIDialog
{
    public AllInventory AllInventory;
    public UILabel label;

    public void Set(int id, int num, Action<ControlStateController> dismiss)
    {
        AudioManager.Instance.PlaySound(SoundIds.Buy_succeed);
        for (int count = AllInventory.Imgs.Length, j = 0; j < count; j++)
        {
            if (j != id)
            {
                AllInventory.Imgs[j].SetActiveRecursively(false);
            }
        }
        // A count under 10 gets a space after the X.
        if (num < 10)
        {
            label.text = "X " + num;
        }
        else
        {
            label.text = "X"+num;
        }
        this.controller.OnBringInComplete += dismiss;
    }
}
