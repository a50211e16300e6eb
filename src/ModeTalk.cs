/// <summary>
/// Talk mission mode: during initialization it only copies the step list and NPC positions from its
/// mode data, and every other override defers to the base state.
/// </summary>
public class ModeTalk : ModeState
{
	public ModeTalk (GameManager manager) : base(manager)
	{
		
	}
	
	
	public override void OnActivate (GameMode mode)
	{	
		base.OnActivate (mode);
	}
	
	protected override void Initialize (GameMode mode)
	{
		base.Initialize (mode);
		this.StepData = (mode as GameModeTalk).Data.StepData;
		this.NpcPos = (mode as GameModeTalk).Data.NpcPos;
	}
	
	public override void Reset ()
	{
		base.Reset ();
	}
	
	public override void Update ()
	{
		base.Update ();
	}
}
