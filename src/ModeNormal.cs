/// <summary>
/// Plain mission mode: on initialization, and only when the mission is not a restart, it runs the
/// blackboard's normal handler.
/// </summary>
public class ModeNormal : ModeState
{
	public ModeNormal (GameManager manager) : base(manager)
	{
		
	}

	protected override void Initialize (GameMode mode)
	{
		base.Initialize (mode);
		if (!AppManager.Instance.ModeManager.Restart)
		{
			Manager.BlackBoard.NoramlHandler();
		}
	}
	
	public override void Update ()
	{
		base.Update ();
	}
}
