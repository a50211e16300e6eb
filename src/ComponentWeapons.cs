using UnityEngine;

/// <summary>
/// The weapons an agent carries, one component each: bat, fists, sling and the AI's throw.
/// CurrentWeapon is the one in hand (fists at first); HandleBoxing lands a hit with it.
/// </summary>
public class ComponentWeapons : MonoBehaviour
{
	public E_WeaponType CurrentWeapon { get; private set; }

	protected virtual void Awake()
	{
		gameObject.AddComponent<WeaponBat>();
		AddWeapon(E_WeaponType.Boxing, E_ProjectileType.Boxing);
		AddWeapon(E_WeaponType.Sling, E_ProjectileType.Sling);
		AddWeapon(E_WeaponType.ThrowAI, E_ProjectileType.ThrowAI);
	}

	void AddWeapon(E_WeaponType weaponType, E_ProjectileType projectileType)
	{
		gameObject.AddComponent<WeaponBase>().Initialize(weaponType, projectileType);
	}

	public WeaponBase GetCurrentWeapon()
	{
		foreach (WeaponBase weapon in GetComponents<WeaponBase>())
		{
			if (weapon.WeaponType == CurrentWeapon)
			{
				return weapon;
			}
		}
		return null;
	}

	public void SwitchWeapons(E_WeaponType type)
	{
		CurrentWeapon = type;
	}

	/// <summary>
	/// A blow of the boxing animation (combo step boxing): the bat swings and then stays busy for
	/// 0.3 s; fists punch unless busy. Other weapons do not punch.
	/// </summary>
	public void HandleBoxing(float boxing)
	{
		WeaponBase weapon = GetCurrentWeapon();
		if (weapon is WeaponBat)
		{
			(weapon as WeaponBat).Boxing(0.3f);
		}
		else if (CurrentWeapon == E_WeaponType.Boxing && !weapon.IsBusy())
		{
			weapon.Fire(transform.forward);
		}
	}
}
