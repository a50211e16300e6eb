using UnityEngine;

/// <summary>
/// Something an agent wants. GoalProps is the world state that meets it, GetRelevancy how much it
/// matters now (0 when not at all, at most the blackboard's GoapSetup relevancy) and GetDelay how
/// long it rests after it ends, before it is weighed again. GOAPManager gives it the plan that
/// leads there, which runs one action at a time.
/// </summary>
public abstract class GOAPGoal
{
	public E_GOAPGoals GoalType { get; private set; }
	public float GoalRelevancy { get; private set; }
	public WorldState GoalProps { get; private set; }

	protected AgentHuman Owner;
	private float NextEvaluationTime;
	private Queue<GOAPAction> Plan = new Queue<GOAPAction>();

	protected GOAPGoal(E_GOAPGoals type, AgentHuman owner)
	{
		GoalType = type;
		Owner = owner;
		GoalProps = new WorldState();
	}

	/// <summary>
	/// Sets the props of GoalProps.
	/// </summary>
	public abstract void InitGoal();

	protected abstract float GetRelevancy();

	protected abstract float GetDelay();

	public void CalculateGoalRelevancy()
	{
		GoalRelevancy = NextEvaluationTime > Time.timeSinceLevelLoad ? 0 : GetRelevancy();
	}

	public void SetDisableTime()
	{
		NextEvaluationTime = Time.timeSinceLevelLoad + GetDelay();
	}

	public void Reset()
	{
		NextEvaluationTime = 0;
	}

	public bool IsSatisfied()
	{
		return GoalProps.IsSatisfiedIn(Owner.WorldState);
	}

	public virtual void Activate(Queue<GOAPAction> plan)
	{
		Plan = plan;
		Plan.Front().Activate();
	}

	public virtual void Deactivate()
	{
		if (!Plan.IsEmpty)
			Plan.Front().Deactivate();
		Plan.Clear();
		SetDisableTime();
	}

	/// <summary>
	/// Runs the current action and moves on to the next one when it is complete. False once the
	/// plan is done or cannot go on.
	/// </summary>
	public bool UpdateGoal()
	{
		GOAPAction action = Plan.Front();
		if (!action.ValidateAction())
			return false;
		if (!action.IsActionComplete())
		{
			action.Update();
			return true;
		}
		action.Deactivate();
		action.ApplyWSEffects();
		Plan.Pop();
		if (Plan.IsEmpty)
			return false;
		action = Plan.Front();
		if (!action.WorldPreconditions.IsSatisfiedIn(Owner.WorldState) || !action.ValidateContextPreconditions(Owner.WorldState, false))
		{
			Plan.Clear();
			return false;
		}
		action.Activate();
		return true;
	}

	protected bool GetWSBool(E_PropKey key)
	{
		WorldStateProp prop = Owner.WorldState.GetWSProperty(key);
		return prop != null && prop.GetBool();
	}
}
