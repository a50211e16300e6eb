using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pool of copies of the prefab at Resources path inName. The copies made up front start
/// inactive; Get hands out a pooled copy, or a new one when the pool is empty, and Return takes a
/// copy back.
/// </summary>
public class ResourceCache
{
	private GameObject prefab;
	private List<GameObject> cache = new List<GameObject>();

	public ResourceCache(string inName, int inInitialCacheSize)
	{
		prefab = Resources.Load(inName) as GameObject;
		for (int i = 0; i < inInitialCacheSize; i++)
		{
			GameObject go = Object.Instantiate(prefab) as GameObject;
			go.SetActiveRecursively(false);
			cache.Add(go);
		}
	}

	public GameObject Get()
	{
		if (cache.Count == 0)
		{
			return Object.Instantiate(prefab) as GameObject;
		}
		GameObject go = cache[cache.Count - 1];
		cache.RemoveAt(cache.Count - 1);
		return go;
	}

	public void Return(GameObject go)
	{
		cache.Add(go);
	}
}
