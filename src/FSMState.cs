using System.Collections.Generic;

/// <summary>
/// A state of FSMSystem: Reason decides on a transition, Act does the state's work. Both run
/// every frame on the current state.
/// </summary>
public abstract class FSMState
{
	private Dictionary<Transition, FSMState> map = new Dictionary<Transition, FSMState>();

	public FSMState GetOutputState(Transition trans)
	{
		FSMState state;
		map.TryGetValue(trans, out state);
		return state;
	}

	public abstract void Reason();

	public abstract void Act();
}
