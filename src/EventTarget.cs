/// <summary>
/// Waits for the game event Name to be set to State and then calls OnActivate. Initialize starts
/// the waiting.
/// </summary>
[System.Serializable]
public class EventTarget
{
	public string Name;
	public GameEvents.E_State State = GameEvents.E_State.True;

	public delegate void ActivateDelegate();
	public event ActivateDelegate OnActivate;

	public void Initialize()
	{
		GameEventsManager.Instance.GameEvents.OnEventChange += EventChange;
	}

	private void EventChange(string name, GameEvents.E_State state)
	{
		if (name == Name && state == State && OnActivate != null)
		{
			OnActivate();
		}
	}
}
