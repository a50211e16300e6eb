using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Picks the agent's goal and plans for it. Each update the goals are weighed; the most relevant
/// one that is not yet met runs (the order they were added breaks ties), and the current goal keeps
/// running until a goal ranked above it gets a plan. A goal that gets no plan rests for its delay.
/// </summary>
public class GOAPManager
{
	/// <summary>
	/// A state the planner reached: the props after Action, taken from the state of Parent.
	/// </summary>
	private class PlanNode
	{
		public WorldStateProp[] State;
		public PlanNode Parent;
		public GOAPAction Action;
		public float Cost;
		public float Estimate;
		public int Depth;
	}

	private const int MaxPlanDepth = 5;

	private AgentHuman Owner;
	private List<GOAPGoal> Goals = new List<GOAPGoal>();
	private List<GOAPAction> Actions = new List<GOAPAction>();
	private List<GOAPGoal> Tried = new List<GOAPGoal>();

	public GOAPGoal CurrentGoal { get; private set; }

	public GOAPManager(AgentHuman owner)
	{
		Owner = owner;
	}

	public void AddGoal(E_GOAPGoals type)
	{
		GOAPGoal goal = GOAPGoalFactory.Create(type, Owner);
		if (goal != null)
			Goals.Add(goal);
	}

	public GOAPGoal GetGoal(E_GOAPGoals type)
	{
		for (int i = 0; i < Goals.Count; i++)
			if (Goals[i].GoalType == type)
				return Goals[i];
		return null;
	}

	/// <summary>
	/// Takes in the actions the agent has by now; call it once all of them are added.
	/// </summary>
	public void Initialize()
	{
		Actions.Clear();
		foreach (E_GOAPAction type in System.Enum.GetValues(typeof(E_GOAPAction)))
		{
			GOAPAction action = Owner.GetAction(type);
			if (action != null)
				Actions.Add(action);
		}
	}

	public void Reset()
	{
		if (CurrentGoal != null)
		{
			CurrentGoal.Deactivate();
			CurrentGoal = null;
		}
		for (int i = 0; i < Goals.Count; i++)
			Goals[i].Reset();
	}

	public void UpdateCurrentGoal()
	{
		if (CurrentGoal != null && !CurrentGoal.UpdateGoal())
		{
			CurrentGoal.Deactivate();
			CurrentGoal = null;
		}
	}

	public void ManageGoals()
	{
		for (int i = 0; i < Goals.Count; i++)
			if (Goals[i] != CurrentGoal)
				Goals[i].CalculateGoalRelevancy();

		Tried.Clear();
		while (true)
		{
			GOAPGoal best = null;
			for (int i = 0; i < Goals.Count; i++)
			{
				GOAPGoal goal = Goals[i];
				if (goal.GoalRelevancy <= 0 || Tried.Contains(goal) || (goal != CurrentGoal && goal.IsSatisfied()))
					continue;
				if (best == null || goal.GoalRelevancy > best.GoalRelevancy)
					best = goal;
			}
			if (best == null || best == CurrentGoal)
				return;

			Queue<GOAPAction> plan = BuildPlan(best);
			if (plan == null)
			{
				best.SetDisableTime();
				Tried.Add(best);
				continue;
			}
			if (CurrentGoal != null)
				CurrentGoal.Deactivate();
			CurrentGoal = best;
			CurrentGoal.Activate(plan);
			return;
		}
	}

	/// <summary>
	/// A* from the agent's world state to the goal's props. An action may follow a state whose
	/// props hold its preconditions and leads to that state with its effects put over it; the cost
	/// of a path is the sum of its actions' costs, and the estimate of what is left is the number
	/// of goal props not yet held. Actions whose context does not hold now are left out. Gives null
	/// when no path of at most MaxPlanDepth actions reaches the goal.
	/// </summary>
	private Queue<GOAPAction> BuildPlan(GOAPGoal goal)
	{
		List<GOAPAction> usable = new List<GOAPAction>();
		for (int i = 0; i < Actions.Count; i++)
			if (Actions[i].ValidateContextPreconditions(Owner.WorldState, true))
				usable.Add(Actions[i]);

		List<PlanNode> open = new List<PlanNode>();
		List<PlanNode> closed = new List<PlanNode>();
		PlanNode start = new PlanNode();
		start.State = Owner.WorldState.CopyProps();
		start.Estimate = goal.GoalProps.CountUnsatisfied(start.State);
		open.Add(start);

		while (open.Count > 0)
		{
			int best = 0;
			for (int i = 1; i < open.Count; i++)
				if (open[i].Cost + open[i].Estimate < open[best].Cost + open[best].Estimate)
					best = i;
			PlanNode node = open[best];
			open.RemoveAt(best);

			if (node.Estimate == 0)
				return MakePlan(goal, node);
			closed.Add(node);
			if (node.Depth == MaxPlanDepth)
				continue;

			for (int i = 0; i < usable.Count; i++)
			{
				GOAPAction action = usable[i];
				if (action.WorldPreconditions.CountUnsatisfied(node.State) > 0)
					continue;
				WorldStateProp[] state = action.WorldEffects.ApplyTo(node.State);
				if (Find(closed, state) != null)
					continue;
				float cost = node.Cost + action.Cost;
				PlanNode other = Find(open, state);
				if (other != null)
				{
					if (other.Cost <= cost)
						continue;
					open.Remove(other);
				}
				PlanNode next = new PlanNode();
				next.State = state;
				next.Parent = node;
				next.Action = action;
				next.Cost = cost;
				next.Estimate = goal.GoalProps.CountUnsatisfied(state);
				next.Depth = node.Depth + 1;
				open.Add(next);
			}
		}
		if (Owner.debugGOAP)
			Debug.Log(Owner.name + " no plan for " + goal.GoalType);
		return null;
	}

	private Queue<GOAPAction> MakePlan(GOAPGoal goal, PlanNode node)
	{
		List<GOAPAction> steps = new List<GOAPAction>();
		for (; node.Parent != null; node = node.Parent)
			steps.Insert(0, node.Action);
		if (steps.Count == 0)
			return null;

		Queue<GOAPAction> plan = new Queue<GOAPAction>();
		string text = "";
		for (int i = 0; i < steps.Count; i++)
		{
			plan.Push(steps[i]);
			text += " " + steps[i].Type;
		}
		if (Owner.debugGOAP)
			Debug.Log(Owner.name + " plan for " + goal.GoalType + ":" + text);
		return plan;
	}

	private static PlanNode Find(List<PlanNode> nodes, WorldStateProp[] state)
	{
		for (int i = 0; i < nodes.Count; i++)
		{
			bool same = true;
			for (int k = 0; k < state.Length && same; k++)
				same = state[k] == nodes[i].State[k] || (state[k] != null && state[k].IsEqual(nodes[i].State[k]));
			if (same)
				return nodes[i];
		}
		return null;
	}
}
