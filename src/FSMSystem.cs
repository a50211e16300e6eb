/// <summary>
/// The transitions a state can take. NullTransition stands for none.
/// </summary>
public enum Transition
{
	NullTransition = 0,
}

/// <summary>
/// Finite state machine: the first state added is the current one, and PerformTransition moves to
/// the state the current one maps the transition to. A transition the current state does not know
/// leaves it where it is.
/// </summary>
public class FSMSystem
{
	public FSMState CurrentState { get; private set; }

	public void AddState(FSMState state)
	{
		if (CurrentState == null)
		{
			CurrentState = state;
		}
	}

	public void PerformTransition(Transition trans)
	{
		FSMState next = CurrentState.GetOutputState(trans);
		if (next != null)
		{
			CurrentState = next;
		}
	}
}
