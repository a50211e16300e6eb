// Stand-in for the Unity engine's yield instructions: what a coroutine waits for between frames.
namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator routine;
		internal object waitFor;
		internal float resumeAt;
		internal int steppedFrame = -1;
		internal bool done;
	}

	// A level loading in the background; the engine completes it at the end of the frame.
	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
	}
}
