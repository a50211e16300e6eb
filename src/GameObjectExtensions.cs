using UnityEngine;

public static class GameObjectExtensions
{
	// The first T on this object or, failing that, on the nearest parent that has one.
	public static T GetFirstComponentUpward<T>(this GameObject go) where T : Component
	{
		return go.GetComponentInParent<T>();
	}
}
