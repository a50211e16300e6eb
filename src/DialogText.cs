/*
 * Shows a line of text and attaches the caller's dismiss handler to the bring-in event.
 */
using System;
using UnityEngine;

public class DialogText : UIDialog
{
    public UILabel label;
 
    public void Setup(string str,Action<ControlStateController> dismiss)
    {
        this.label.text = str;
        this.controller.OnBringInComplete += dismiss;
    }
}
