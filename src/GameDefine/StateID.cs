/*
 * Baseball game-flow state ids with explicit values 0 to 25, where 0 means no state, grouped into
 * pitching, ball-in-play, display and base-running stages.
 */
namespace GameDefine
{
	public enum StateID
	{
		NullStateID = 0,

		ThrowBallState = 1,
		HitInAirState = 2,
		FinishState = 3,
		
		ReadyState = 4,
		BallInTheAirState = 5,
		CaughtOnFlyState = 6,
		HitLand = 7,
		FieldedInfield = 8,
		FieldedOutfield = 9,
		BaseWithBall = 10,
		
		WatingField = 11,
		PostPitch = 12,
		ShowEndOfInning = 13,
		ShowEndOfGame = 14,
		ShowBatterInfo = 15,
		ShowPitcherInfo = 16,
		ShowChooseStrategy = 17,

		Stealing = 18,
		GoExtraBase = 19,
		WildPitch = 20,
		ErrorBall = 21,
		HitByPitch = 22,
		ShowChange = 23,
	
		PickOff = 24,

		ShowEndOfTutorials = 25
	}
}
