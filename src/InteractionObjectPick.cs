/// <summary>
/// A loose object with a Rigidbody: it can be picked up, and a punch that misses the agents
/// pushes it away.
/// </summary>
public class InteractionObjectPick : InteractionObject
{
}
