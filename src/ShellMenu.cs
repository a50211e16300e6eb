using UnityEngine;

/// <summary>
/// Base of the shell's menus. ShellManager.SetActiveMenu brings Controller in and out around OnEnter
/// and OnExit, then shows header and subHeader with tabs headerIndex and subHeaderIndex active.
/// </summary>
public class ShellMenu : MonoBehaviour
{
    public ControlStateController Controller
    {
        get { return mainController; }
    }
    public ControlStateController mainController;

    public ShellHeader header;
    public ShellHeader subHeader;
    public int headerIndex;
    public int subHeaderIndex;

    public virtual void Init() { }
    public virtual void OnEnter() { }
    public virtual void OnExit() { }
    public virtual void Refresh() { }

    /// <summary>
    /// Drags on obj also reach target, so dragging over a list item scrolls the list.
    /// </summary>
    public static void SetForwardEventsTarget(GameObject obj, GameObject target)
    {
        UIForwardEvents forward = obj.GetComponent<UIForwardEvents>();
        if (forward == null)
        {
            forward = obj.AddComponent<UIForwardEvents>();
        }
        forward.target = target;
        forward.onDrag = true;
    }
}
