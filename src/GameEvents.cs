/// <summary>
/// Named game events: Update sets one to a state and tells every listener.
/// </summary>
public class GameEvents
{
	public enum E_State
	{
		False,
		True,
	}

	public delegate void EventChangeDelegate(string name, E_State state);
	public event EventChangeDelegate OnEventChange;

	public void Update(string name, E_State state)
	{
		if (OnEventChange != null)
		{
			OnEventChange(name, state);
		}
	}
}
