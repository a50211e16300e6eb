using UnityEngine;

/// <summary>
/// The object the player picked up, held as a weapon. DelayThrow waits for the throw animation to
/// reach its release, then the hit flies forward, the object leaves the hand and the fists return.
/// </summary>
public class WeaponThrowPlayer : WeaponBase
{
    private void Awake()
    {
        Initialize(E_WeaponType.ThrowPlayer, E_ProjectileType.ThrowPlayerPick);
    }

    public void DelayThrow()
    {
        Invoke("Throw", 0.3f);
    }

    private void Throw()
    {
        AgentHuman owner = GetComponent<AgentHuman>();
        Fire(owner.Transform.forward);
        owner.UseObjLeave();
        owner.UseBoxing();
    }
}
