/// <summary>
/// Pools facts; Memory hands back the ones it forgets.
/// </summary>
public static class FactsFactory
{
	private static Queue<Fact> m_UnusedFacts = new Queue<Fact>();

	public static Fact Create(E_EventTypes type)
	{
		Fact fact = m_UnusedFacts.Count > 0 ? m_UnusedFacts.Pop() : new Fact();
		fact.Type = type;
		fact.Agent = null;
		return fact;
	}

	public static void Return(Fact fact)
	{
		fact.Agent = null;
		m_UnusedFacts.Push(fact);
	}
}
