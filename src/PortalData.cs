using Common.Global;

/// <summary>
/// Portal data.
/// </summary>
public class PortalData
{
	/// <summary>
	/// The type.
	/// </summary>
	public E_SceneType type;

	/// <summary>
	/// The identifier.
	/// </summary>
	public int id;
}
