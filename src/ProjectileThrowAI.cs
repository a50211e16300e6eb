/*
 * A thrown projectile aimed at the Player layer that flies straight for up to 2 s; the first hit
 * pushes Timer past that limit.
 */
using UnityEngine;

public class ProjectileThrowAI : Projectile
{
    public override void ProjectileUpdate()
    {
        // Once finished it no longer moves or checks for hits.
        if (IsFinished())
        {
            return;
        }

        Timer += Time.deltaTime;

        Vector3 newPos = Transform.position + Transform.forward * Settings.Speed * Time.deltaTime;
        if (Physics.Raycast(Transform.position, Transform.forward, out hitInfo, Settings.Speed * Time.deltaTime, ObjectLayerMask.Player))
        {
            hitInfo.transform.SendMessage("OnProjectileHit", this, SendMessageOptions.DontRequireReceiver);
            Timer =  10.0f;
        }
        transform.position = newPos;
    }

    public override bool IsFinished()
    {
        return Timer > 2.0f;
    }

    RaycastHit hitInfo;
}
