/*
 * Announces a respect change for one of four groups. The label shows the group name and amount,
 * only that group's background stays visible, and the caller's dismiss runs after bring-in.
 */
using System;
using UnityEngine;

public class DialogRespect : UIDialog
{
    public UILabel label;
    public GameObject[] bg;
    public void Setup(int type,int num,Action<ControlStateController> dismiss)
    {
        label.text =GlobeData.GroupName[type] +" Respect " + num;
        for (int i = 0; i < 4; i++)
        {
            if (i != type)
            {
                bg[i].SetActiveRecursively(false);
            }
        }
        this.controller.OnBringInComplete += dismiss;
    }
}
