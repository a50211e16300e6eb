/*
 * Base class for a header that exposes its ControlStateController and leaves Init, OnEnter and
 * OnExit as empty hooks. SetActiveTabIndex shows one tab's foreground and hides that tab's
 * inactive-state object.
 */
using UnityEngine;

public class ShellHeader : MonoBehaviour
{
    public ControlStateController Controller
    {
        get { return mainController; }
    }
    public ControlStateController mainController;
    // Tabs
    public GameObject[] TabForegrounds;
    public GameObject[] TabInactiveStates;


    public ShellManager parent;

    public virtual void Init() { }
    public virtual void OnEnter() { }
    public virtual void OnExit() { }

    // Tabs

    public virtual void SetActiveTabIndex(int index)
    {
        for (int i = 0; i < TabForegrounds.Length; ++i)
        {
            TabForegrounds[i].SetActiveRecursively(false);
        }

        for (int i = 0; i < TabInactiveStates.Length; ++i)
        {
            TabInactiveStates[i].SetActiveRecursively(true);
        }

        // An index outside either array, such as -1, leaves every foreground hidden and every
        // inactive-state object shown.
        if (index >= 0 && index < TabForegrounds.Length && index < TabInactiveStates.Length)
        {
            TabForegrounds[index].SetActiveRecursively(true);
            TabInactiveStates[index].SetActiveRecursively(false);
        }
    }
}
