using UnityEngine;

/// <summary>
/// Base of every popup. Show brings it in through controller and puts it on the back-key stack;
/// Close dismisses it. Once dismissed, however that came about, the popup is destroyed.
/// </summary>
public class UIDialog : MonoBehaviour
{
    public ControlStateController controller;

    public void Show()
    {
        BackKeyManager.Instance.PushToStack(GetType().Name, gameObject);
        controller.OnDismissComplete += DismissComplete;
        controller.BringIn();
    }

    public void Close()
    {
        BackKeyManager.Instance.RemoveFromStack(gameObject);
        controller.Dismiss();
    }

    void DismissComplete(ControlStateController control)
    {
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        BackKeyManager.Instance.RemoveFromStack(gameObject);
    }
}
