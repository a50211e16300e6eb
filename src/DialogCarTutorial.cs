/*
 * A dialog with no behaviour of its own beyond UIDialog.
 */
using UnityEngine;
public class DialogCarTutorial:UIDialog
{

}
