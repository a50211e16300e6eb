/// <summary>
/// Store bundle menu that turns its background on before the base entry handling and off after the
/// base exit handling.
/// </summary>
public class StoreBundleMenu : ShellMenu
{
	public UnityEngine.GameObject bg;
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
		this.bg.SetActiveRecursively(true);
		base.OnEnter();
	}
	public override void OnExit()
	{
		base.OnExit();
		this.bg.SetActiveRecursively(false);
	}
}
