// Stands in for NGUI's AnimationOrTween namespace (AgentHuman.cs imports it): the play direction.
namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
