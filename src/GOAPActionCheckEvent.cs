using UnityEngine;

/// <summary>
/// Stops (AgentActionIdle), waits for the fact behind WorldState Event to become valid, turns to
/// where it happened and answers it: a greeting with a greeting, a provocation or threat aimed at
/// others with one of its own, one aimed at it with a threat or fear, an accepted gift with joy.
/// Done a second after the answer, or when the fact never comes.
/// </summary>
public class GOAPActionCheckEvent : GOAPAction
{
	private const float WaitTime = 1.0f;
	private float EndTime;
	private bool Checked;

	public GOAPActionCheckEvent(AgentHuman owner) : base(E_GOAPAction.CheckEvent, owner)
	{
	}

	public override void InitAction()
	{
		WorldEffects.SetWSProperty(E_PropKey.Event, E_EventTypes.None);
	}

	public override void Activate()
	{
		Checked = false;
		EndTime = Time.timeSinceLevelLoad + WaitTime;
		SendAction(AgentActionFactory.Create(AgentActionFactory.E_Type.Idle));
	}

	public override void Update()
	{
		if (Checked)
			return;
		Fact fact = Owner.Memory.GetValidFact(Owner.WorldState.GetWSProperty(E_PropKey.Event).GetEvent());
		if (fact == null)
			return;
		Checked = true;
		EndTime = Time.timeSinceLevelLoad + WaitTime;
		LookAt(fact.Position);

		AgentActionFactory.E_Type answer = AgentActionFactory.E_Type.Count;
		switch (fact.Type)
		{
		case E_EventTypes.SayHelloToMe:
		case E_EventTypes.SayHelloToOther:
			answer = AgentActionFactory.E_Type.Greet;
			break;
		case E_EventTypes.ProvokeToOther:
			answer = AgentActionFactory.E_Type.Provoke;
			break;
		case E_EventTypes.ProvokeToMe:
		case E_EventTypes.ThreatToOther:
			answer = AgentActionFactory.E_Type.Threat;
			break;
		case E_EventTypes.ThreatToMe:
			answer = AgentActionFactory.E_Type.Afraid;
			break;
		case E_EventTypes.GiftToMe:
			// BlackBoard.UpdateCombatSetting opens GiftTime only for an accepted gift.
			if (Owner.BlackBoard.GiftTime > Time.timeSinceLevelLoad)
				answer = AgentActionFactory.E_Type.Gift;
			break;
		}
		if (answer != AgentActionFactory.E_Type.Count)
			SendAction(AgentActionFactory.Create(answer));
	}

	/// <summary>
	/// An answer the agent's current animation state cannot play is no fault here.
	/// </summary>
	public override bool ValidateAction()
	{
		return true;
	}

	public override bool IsActionComplete()
	{
		IsAgentActionDone();
		return m_Action == null && EndTime < Time.timeSinceLevelLoad;
	}
}
