/// <summary>
/// The transitions a state can take. NullTransition stands for none.
/// </summary>
public enum Transition
{
	NullTransition = 0,
}

/// <summary>
/// Finite state machine: PerformTransition moves to the state the current one maps the transition
/// to. A transition the current state does not know
/// leaves it where it is.
/// </summary>
public class FSMSystem
{
	public FSMState CurrentState { get; private set; }

	public void PerformTransition(Transition trans)
	{
		FSMState next = CurrentState.GetOutputState(trans);
		if (next != null)
		{
			CurrentState = next;
		}
	}
}
