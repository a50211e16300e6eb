/*
 * Activates the header background on entry and deactivates it on exit, after the base handling.
 */
using UnityEngine;

public class MissionHeader : ShellHeader
{
	public GameObject bg;

	public override void OnEnter()
	{
		base.OnEnter();
		this.bg.SetActiveRecursively(true);
	}

	public override void OnExit()
	{
		base.OnExit();
		this.bg.SetActiveRecursively(false);
	}
}
