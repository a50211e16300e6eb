using UnityEngine;

/// <summary>
/// Base of a scene singleton: Awake makes this object the type's Instance. A subclass with its own
/// Awake calls base.Awake().
/// </summary>
public class MonoInstance<T> : MonoBehaviour where T : MonoInstance<T>
{
    public static T Instance;

    protected void Awake()
    {
        Instance = (T)this;
    }
}
