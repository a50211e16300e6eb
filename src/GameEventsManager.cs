/// <summary>
/// Holds the one set of game events, made on first use.
/// </summary>
public class GameEventsManager
{
	private static GameEventsManager instance;

	public static GameEventsManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameEventsManager();
			}
			return instance;
		}
	}

	public GameEvents GameEvents = new GameEvents();
}
