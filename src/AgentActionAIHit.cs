/*
 * Action object for an AI hit, carrying which E_AIHit value applies.
 */
using System;

public class AgentActionAIHit : AgentAction {

    public E_AIHit Type;

    public AgentActionAIHit() : base(AgentActionFactory.E_Type.AIHit) {
    }
}
