/*
 * Spins the object about its local Z axis at five times speed degrees per second.
 */
using UnityEngine;

public class PortalRot : MonoBehaviour
{
    public int speed;

    private void Update()
    {
        base.transform.Rotate(Vector3.forward * (float)speed * Time.deltaTime * 5f);
    }

}
