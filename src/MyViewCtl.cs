/*
 * Holds the latest drag delta for the player's Update to use.
 */
using UnityEngine;

public class MyViewCtl : MonoBehaviour {

    public static Vector2 dragDeta;

    private void OnDrag(Vector2 delta)
    {
        dragDeta = delta;
    }
}
