/// <summary>
/// Mission data.
/// </summary>
public class MissionData
{
	/// <summary>
	/// The complete number.
	/// </summary>
	public int completeNum;

	/// <summary>
	/// The complete flag.
	/// </summary>
	public bool[] completeFlag;

	/// <summary>
	/// The not first.
	/// </summary>
	public bool NotFirst;
}
