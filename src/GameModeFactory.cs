/// <summary>
/// Makes the GameMode of a type, with no data and level 0; GameManager.GetGameMode fills them in.
/// A type with no GameMode class gives null.
/// </summary>
public static class GameModeFactory
{
	public static GameMode Create(E_GameMode type)
	{
		switch (type)
		{
		case E_GameMode.Normal: return new GameModeNormal();
		case E_GameMode.Collect: return new GameModeCollect();
		case E_GameMode.Move: return new GameModeMove();
		case E_GameMode.Stolen: return new GameModeStolen();
		case E_GameMode.Run: return new GameModeRun();
		case E_GameMode.Game: return new GameModeGame();
		case E_GameMode.Basketball: return new GameModeBasketball();
		case E_GameMode.Chemistry: return new GameModeChemistry();
		case E_GameMode.Biology: return new GameModeBiology();
		case E_GameMode.English: return new GameModeEnglish();
		case E_GameMode.Sling: return new GameModeSling();
		case E_GameMode.Attack: return new GameModeAttack();
		case E_GameMode.FightClub: return new GameModeFightClub();
		case E_GameMode.Talk: return new GameModeTalk();
		case E_GameMode.Tutorial: return new GameModeTutorial();
		}
		return null;
	}
}
