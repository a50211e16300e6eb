/*
 * Keeps this collider on the transform Ts each frame and forwards projectile hits to Ts, which may
 * ignore them.
 */
using UnityEngine;

public class EnemyCollider : MonoBehaviour
{
    [System.NonSerialized]  public Transform Ts;

    // Update is called once per frame
    void Update()
    {
        if (Ts != null)
            transform.position = Ts.position;
    }

 

    public void OnProjectileHit(Projectile projectile)
    {
        print("sd");
        Ts.SendMessage("OnProjectileHit", projectile, SendMessageOptions.DontRequireReceiver);
    }
}
