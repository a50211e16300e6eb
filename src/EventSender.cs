/// <summary>
/// A game event a script sets (DialogTest holds two).
/// </summary>
[System.Serializable]
public class EventSender
{
}
