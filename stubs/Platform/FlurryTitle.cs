// Stands in for the native bridge's FlurryTitle: the analytics event titles.
public static class FlurryTitle
{
	public const string Charge = "Charge";
	public const string ChargeSoure = "ChargeSoure";
	public const string Guide = "Guide";
	public const string Interaction = "Interaction";
	public const string LTO = "LTO";
	public const string Level = "Level";
	public const string Store = "Store";
	public const string View = "View";
}
