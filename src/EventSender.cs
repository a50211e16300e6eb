/// <summary>
/// The game event a script sets, and the state it sets it to.
/// </summary>
[System.Serializable]
public class EventSender
{
	public string Name;
	public GameEvents.E_State State = GameEvents.E_State.True;
}
