/// <summary>
/// The player's weapons: those of every agent, and the picked-up object to throw.
/// </summary>
public class ComponentWeaponsPlayer : ComponentWeapons
{
	protected override void Awake()
	{
		base.Awake();
		gameObject.AddComponent<WeaponThrowPlayer>();
	}
}
