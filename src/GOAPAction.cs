using UnityEngine;

/// <summary>
/// One step of a plan. The planner chains actions whose WorldPreconditions the state before them
/// holds, and WorldEffects is what holds after them. ValidateContextPreconditions checks what the
/// world state cannot say (targets, spawn points, positions). Once active the action drives the
/// agent with AgentActions through the blackboard, and its effects go into the agent's world state
/// when IsActionComplete says it is done.
/// </summary>
public abstract class GOAPAction
{
	public E_GOAPAction Type { get; private set; }
	public WorldState WorldPreconditions { get; private set; }
	public WorldState WorldEffects { get; private set; }
	public float Cost = 1;

	protected AgentHuman Owner;

	/// <summary>
	/// The last AgentAction handed to the agent; null once it ended at once or the action was
	/// deactivated.
	/// </summary>
	protected AgentAction m_Action;
	private bool m_ActionFailed;

	protected GOAPAction(E_GOAPAction type, AgentHuman owner)
	{
		Type = type;
		Owner = owner;
		WorldPreconditions = new WorldState();
		WorldEffects = new WorldState();
	}

	/// <summary>
	/// Sets preconditions, effects and cost.
	/// </summary>
	public virtual void InitAction()
	{
	}

	public virtual bool ValidateContextPreconditions(WorldState current, bool planning)
	{
		return true;
	}

	public virtual void Activate()
	{
	}

	public virtual void Deactivate()
	{
		m_Action = null;
		m_ActionFailed = false;
	}

	public virtual void Update()
	{
	}

	public virtual bool IsActionComplete()
	{
		return IsAgentActionDone();
	}

	/// <summary>
	/// False when the action can no longer go on, which fails the plan.
	/// </summary>
	public virtual bool ValidateAction()
	{
		return !m_ActionFailed && (m_Action == null || !m_Action.IsFailed());
	}

	public void ApplyWSEffects()
	{
		WorldEffects.ApplyTo(Owner.WorldState);
	}

	/// <summary>
	/// The handlers may end the action inside ActionAdd; it is let go then, because
	/// BlackBoard.PostUpdate hands finished actions back to the factory for reuse.
	/// </summary>
	protected void SendAction(AgentAction action)
	{
		Owner.BlackBoard.ActionAdd(action);
		m_ActionFailed = action.IsFailed();
		m_Action = action.IsActive() ? action : null;
	}

	/// <summary>
	/// True once the AgentAction ended well; one that failed leaves ValidateAction false.
	/// </summary>
	protected bool IsAgentActionDone()
	{
		if (m_Action != null && !m_Action.IsActive())
		{
			m_ActionFailed = m_Action.IsFailed();
			m_Action = null;
		}
		return m_Action == null && !m_ActionFailed;
	}

	/// <summary>
	/// Turns the agent's wanted rotation toward the position, on the ground plane.
	/// </summary>
	protected void LookAt(Vector3 position)
	{
		Vector3 dir = position - Owner.Position;
		dir.y = 0;
		if (dir != Vector3.zero)
			Owner.BlackBoard.Desires.Rotation.SetLookRotation(dir.normalized);
	}
}
