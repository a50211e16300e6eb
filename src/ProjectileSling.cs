/*
 * A straight-flying projectile that stops at the first Mission.RayCast hit by pushing Timer far
 * past its 2 s lifetime.
 */
using UnityEngine;

public class ProjectileSling : Projectile
{
    public override void ProjectileUpdate()
	{
		Timer += Time.deltaTime;

        Vector3 newPos = Transform.position + Transform.forward * Settings.Speed * Time.deltaTime;
        GameObject hitGo = Mission.Instance.RayCast(Transform.position, newPos, false);
        if (hitGo != null)
        {
            hitGo.transform.SendMessage("OnProjectileHit", this, SendMessageOptions.DontRequireReceiver);
            Timer =  10.0f;
        }
		transform.position = newPos;
	}

	public override bool IsFinished()
	{
		return Timer > 2.0f;
	}
}
