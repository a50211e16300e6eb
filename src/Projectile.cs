/*
 * A base projectile that flies straight along its forward vector at Settings.Speed and sends
 * OnProjectileHit, passing itself, to each Enemy-layer object it crosses. Awake caches GameObject
 * and Transform. ProjectileInit must run before ProjectileUpdate, because the update reads
 * Settings. Damage, Impuls, Speed, Weapon and Agent all read through to those settings, and
 * IsFinished reports done after 5 s of updates.
 */
using UnityEngine;

[AddComponentMenu("Weapons/Projectile")]
public class Projectile : MonoBehaviour
{
    protected bool Hit;
    protected InitSettings Settings;
    protected float Timer;

    private bool m_ScaleProjectile = true;

    public void Awake()
    {
        GameObject = this.gameObject;
        Transform = GameObject.transform;
    }

    public virtual bool IsFinished()
    {
        // Timer grows only in ProjectileUpdate, so the lifetime counts updated frames only.
        return Timer > 5.0f;
    }

    public virtual void ProjectileDeinit()
    {
    }

    /// <summary>
    /// Resets every per-shot field so a pooled instance can be used again.
    /// </summary>
    public virtual void ProjectileInit(Vector3 pos, Vector3 dir, InitSettings inSettings)
    {
        Transform.position = pos;
        Transform.forward = dir;
        Settings = inSettings;
        Timer = 0.0f;
        Hit = false;
        ignoreThisHit = false;
        ricochetThisHit = false;

        if (this.renderer != null)
        {
            this.renderer.enabled = true;
        }
    }

    public virtual void ProjectileUpdate()
    {
        Timer += Time.deltaTime;

        Vector3 newPos = Transform.position + Transform.forward * Settings.Speed * Time.deltaTime;

        // Check every Enemy Colider for hit
        RaycastHit[] hitInfos = Physics.RaycastAll(Transform.position, Transform.forward, Time.deltaTime * Settings.Speed, ObjectLayerMask.Enemy);

        foreach (RaycastHit hitInfo in hitInfos)
        {
            // Every enemy hit along the step is notified, not just the nearest one, and a hit does
            // not stop the projectile.
            hitInfo.transform.SendMessage("OnProjectileHit", this, SendMessageOptions.DontRequireReceiver);
        }

        Transform.position = newPos;
    }

    public AgentHuman Agent
    {
        get { return Settings.Agent; }
    }

    public float Damage
    {
        get { return Settings.Damage; }
    }

    public GameObject GameObject { get; private set; }

    public bool ignoreThisHit { get; set; }

    public float Impuls
    {
        get { return Settings.Impuls; }
    }

    public E_ProjectileType ProjectileType { get; set; }
    public bool ricochetThisHit { get; set; }

    public float Speed
    {
        get { return Settings.Speed; }
    }

    public Transform Transform { get; private set; }

    public E_WeaponType Weapon
    {
        get { return Settings.Weapon; }
    }

    [System.Serializable]
    public class InitSettings
    {
        public AgentHuman Agent;

        public float Damage;

        public Transform IgnoreTransform;
        public float Impuls;

        public float Speed = 10.0f;

        public E_WeaponType Weapon = E_WeaponType.None;
    }
}
