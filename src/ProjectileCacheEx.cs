/*
 * A resource cache that hands out pooled projectiles tagged with a fixed E_ProjectileType.
 */
using System;
using UnityEngine;

[System.Serializable]
internal class ProjectileCacheEx : ResourceCache
{
    private E_ProjectileType m_ProjectileType;

    public ProjectileCacheEx(string inName, E_ProjectileType inProjectileType, int inInitialCacheSize)
        : base(inName, inInitialCacheSize)
    {
        m_ProjectileType = inProjectileType;
    }

    public Projectile Get()
    {
        GameObject go = base.Get();
        // Parked far away at z 10000 before being activated; ProjectileInit sets the real
        // position.
        go.transform.position = new Vector3(0.0f, 0.0f, 10000.0f);
        go.SetActiveRecursively(true);
        Projectile projectile = go.GetComponent<Projectile>();
        projectile.ProjectileType = m_ProjectileType;
        return projectile;
    }

    public void Return(Projectile projectile)
    {
        // Deactivated before it goes back to the cache.
        projectile.gameObject.SetActiveRecursively(false);
        Return(projectile.gameObject);
    }
}
