/*
 * Shell menu whose own behavior is to show bg recursively in OnEnter and hide it in OnExit; Init
 * and Refresh only call the base.
 */
using UnityEngine;

public class EventTaskMenu : ShellMenu {
	
	public GameObject bg;

    public override void Init()
    {
        base.Init();
    }

    public override void Refresh()
    {
        base.Refresh();
    }

    public override void OnEnter()
    {
        base.OnEnter();
		bg.SetActiveRecursively(true);
    }
	
	public override void OnExit(){
        base.OnExit();
		bg.SetActiveRecursively(false);
    }

 
}
