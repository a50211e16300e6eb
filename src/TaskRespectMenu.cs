/*
 * Turns on its background and fills four reputation items with indexes 0 to 3 on each entry, and
 * turns the background off again on exit.
 */
using UnityEngine;

public class TaskRespectMenu : ShellMenu
{
	public RepuItem[] repuArry;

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
		this.bg.SetActiveRecursively(true);
		for (int i = 0; i < 4; i++)
		{
			this.repuArry[i].Set(i);
		}
	}

	public override void OnExit()
	{
		base.OnExit();
		this.bg.SetActiveRecursively(false);
	}
}
