using System.Collections.Generic;

/// <summary>
/// The facts an agent remembers, the newest one of each type. Update forgets the expired ones.
/// </summary>
public class Memory
{
	private List<Fact> Facts = new List<Fact>();

	public Memory(AgentHuman owner)
	{
	}

	/// <summary>
	/// Takes the fact in from now on, in place of an older fact of the same type.
	/// </summary>
	public void AddFact(Fact fact)
	{
		for (int i = 0; i < Facts.Count; i++)
		{
			if (Facts[i].Type == fact.Type)
			{
				FactsFactory.Return(Facts[i]);
				Facts.RemoveAt(i);
				break;
			}
		}
		fact.AddTime = UnityEngine.Time.timeSinceLevelLoad;
		Facts.Add(fact);
	}

	/// <summary>
	/// The fact of that type whose delay has passed and that has not expired, else null.
	/// </summary>
	public Fact GetValidFact(E_EventTypes type)
	{
		for (int i = 0; i < Facts.Count; i++)
			if (Facts[i].Type == type && Facts[i].IsValid())
				return Facts[i];
		return null;
	}

	public void Update()
	{
		for (int i = Facts.Count - 1; i >= 0; i--)
		{
			if (Facts[i].IsExpired())
			{
				FactsFactory.Return(Facts[i]);
				Facts.RemoveAt(i);
			}
		}
	}

	public void Reset()
	{
		for (int i = 0; i < Facts.Count; i++)
			FactsFactory.Return(Facts[i]);
		Facts.Clear();
	}
}
