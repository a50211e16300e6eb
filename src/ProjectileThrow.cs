/*
 * Stores the settings only; it never moves and checks no hits.
 */
using UnityEngine;

public class ProjectileThrow : Projectile
{
    public override void ProjectileUpdate()
    {
    }

    public override void ProjectileInit(Vector3 pos, Vector3 dir, InitSettings inSettings)
    {
        Settings = inSettings;
    }
}
