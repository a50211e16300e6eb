/*
 * Shows only the image at index id among the first four, and hooks the caller's dismiss handler to
 * the controller's bring-in completion.
 */
using System;
using UnityEngine;

public class DialogAddProp:UIDialog
{
    public GameObject[] img;

    public void Set(int id,Action<ControlStateController> dismiss)
    { 
        for (int i = 0; i < 4; i++)
        {
            if (i == id)
                img[i].SetActiveRecursively(true);
            else
                img[i].SetActiveRecursively(false);
        }
        controller.OnBringInComplete += dismiss;
    }

}
