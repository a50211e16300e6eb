/*
 * Pools pre-made car objects of one E_CarType. Init loads a prefab and fills the idle list. Get
 * moves an idle car into the in-scene list and activates it, and Return moves it back and
 * deactivates it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CarCache
{
	public E_CarType Type;
	
	public int MaxCount;
		
	private GameObject Prefab;
	
	private List<GameObject> _CarInScene = new List<GameObject>();
    private List<GameObject> _Cache = new List<GameObject>();
	
	public void Clear()
	{
		_Cache.Clear();
		_CarInScene.Clear();
		Prefab = null;
	}
	
	/// <summary>
	/// Hands out the oldest idle car (front of the list), parked at y 1000 until the caller places
	/// it. Returns null once all MaxCount cars are in use.
	/// </summary>
	public GameObject Get()
	{
		if(_Cache.Count > 0)
		{
			GameObject obj = _Cache[0];
			_Cache.RemoveAt(0);
			
			_CarInScene.Add(obj);
			
			obj.transform.localPosition = new Vector3(0,1000,0);
			
			obj.GetComponent<RocketCar>().IsActive = true;
			
			return obj;
		}
		
		return null;
	}
	
	public void Init(Transform root)
	{
		int i = (int)Type;
		// The resource path is built from the enum's integer value, so each Type value needs a
		// matching prefab.
		Prefab = Resources.Load("Rocket/Car" + i.ToString()) as GameObject;
		for(i=0 ; i < MaxCount ; i++)
		{
			GameObject obj = GameObject.Instantiate(Prefab) as GameObject;
			obj.name = obj.name + i.ToString();
			obj.transform.parent = root;
			obj.transform.localPosition = new Vector3(0,1000,0);
			obj.transform.localScale = Vector3.one;
			
			obj.GetComponent<RocketCar>().IsActive = false;
			
			_Cache.Add(obj);
		}
	}
	
	/// <summary>
	/// Only objects this pool handed out are accepted. Anything else, including a second return of
	/// the same car, gives false.
	/// </summary>
	public bool Return(GameObject obj)
	{
		int index = _CarInScene.IndexOf(obj);
		if(index >= 0)
		{
			
			obj.GetComponent<RocketCar>().IsActive = false;
			obj.transform.localPosition = new Vector3(0,1000,0);
			
			_CarInScene.RemoveAt(index);
			_Cache.Add(obj);
			return true;
		}
		
		return false;
	}
}
