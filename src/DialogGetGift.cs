/*
 * Shows a like and respect reward; opening it with a group type also applies the respect gain
 * through AddRepu.
 */
using System;
using UnityEngine;

public class DialogGetGift : UIDialog
{
    public UILabel labelLike;
    public UILabel labelRepect;
    public GameObject[] bg;
    public void Setup(int like,int type,int num, Action<ControlStateController> dismiss)
    {
        labelLike.text = "+" + like;
        // A type of -1 means there is no respect part, so the label is hidden and every background
        // stays as it is. Otherwise type indexes GroupName and bg, and only bg[type] stays
        // visible.
        if (type == -1)
        {
            labelRepect.gameObject.SetActiveRecursively(false);
        }
        else
        {
            labelRepect.text = GlobeData.GroupName[type] +" Respect +"+num;
            AppManager.Instance.AddRepu(type, num);
            for (int i = 0; i < 4 ;i++ )//背景颜色
            {
                if(i!=type)
                {
                    bg[i].SetActiveRecursively(false);
                }
            }
        }
        controller.OnBringInComplete += dismiss;
    }


}
