/*
 * Pitch style categories numbered from zero, starting with Fastball.
 */
namespace GameDefine
{
	public enum EPitchStyle
	{
		Fastball=0,
		FastMovement,
		SlowMovement,
		Change,
		Special
		
	};
}
