using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A weapon of the agent it sits on. Fire spawns one projectile of the weapon's type, from the
/// pool of the prefab at Resources "Projectile/" + projectile type; the weapon moves its projectiles
/// every frame and pools each again once it is finished. SetBusy keeps the weapon busy for a time.
/// </summary>
public class WeaponBase : MonoBehaviour
{
	public E_WeaponType WeaponType { get; private set; }

	private E_ProjectileType projectileType;
	private AgentHuman owner;
	private float busyEndTime;
	private ProjectileCacheEx cache;
	private List<Projectile> projectiles = new List<Projectile>();

	public void Initialize(E_WeaponType weaponType, E_ProjectileType projectileType)
	{
		WeaponType = weaponType;
		this.projectileType = projectileType;
		owner = GetComponent<AgentHuman>();
	}

	public virtual void Fire(Vector3 direction)
	{
		SpawnProjectile(direction);
	}

	public bool IsBusy()
	{
		return busyEndTime > Time.timeSinceLevelLoad;
	}

	public void SetBusy(float time)
	{
		busyEndTime = Time.timeSinceLevelLoad + time;
	}

	/// <summary>
	/// Starts a projectile at the owner's chest, flying along direction.
	/// </summary>
	protected void SpawnProjectile(Vector3 direction)
	{
		if (cache == null)
		{
			cache = new ProjectileCacheEx("Projectile/" + projectileType, projectileType, 1);
		}
		Projectile projectile = cache.Get();
		Projectile.InitSettings settings = new Projectile.InitSettings();
		settings.Agent = owner;
		settings.Weapon = WeaponType;
		projectile.ProjectileInit(owner.Position + Vector3.up, direction, settings);
		projectiles.Add(projectile);
	}

	void Update()
	{
		for (int i = projectiles.Count - 1; i >= 0; i--)
		{
			Projectile projectile = projectiles[i];
			projectile.ProjectileUpdate();
			if (projectile.IsFinished())
			{
				projectile.ProjectileDeinit();
				projectiles.RemoveAt(i);
				cache.Return(projectile);
			}
		}
	}
}
