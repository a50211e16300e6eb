using UnityEngine;

/// <summary>
/// Base of every character. Initialize caches the transform and game object that Transform,
/// GameObject, Position and Forward read.
/// </summary>
public abstract class Agent : MonoBehaviour
{
    public Transform Transform { get; private set; }

    public GameObject GameObject { get; private set; }

    public Vector3 Position
    {
        get { return Transform.position; }
    }

    public Vector3 Forward
    {
        get { return Transform.forward; }
    }

    public abstract bool IsAlive { get; }

    public abstract float HealthPercent { get; }

    public abstract Vector3 HeadPosition { get; }

    protected void Initialize()
    {
        Transform = transform;
        GameObject = gameObject;
    }
}
