/*
 * Bat swing: unless the weapon is busy, it plays a sound, spawns a Boxing projectile and stays
 * busy for the given time.
 */
using UnityEngine;

public class WeaponBat : WeaponBase
{
    private void Awake()
    {
        Initialize(E_WeaponType.Bat, E_ProjectileType.Boxing);
    }
    
    public override void Fire(Vector3 direction)
    {
    }

    public void Boxing(float time)
    {
        if (IsBusy())
        {
            return;
        }

        AudioManager.Instance.PlaySound(SoundIds.Attack_bat);

        SpawnProjectile(Vector3.up);
        SetBusy(time);
    }
}
