/*
 * Tracks AI cars per path through a list of PathInfo entries indexed by path number.
 */
using UnityEngine;
using System.Collections.Generic;
public class RoadCondition : MonoBehaviour {
	public List<PathInfo> pathInfo;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void AddCar(int pathNum, RocketCar car)
	{
		pathInfo[pathNum].AddCar(car);
	}
	/// <summary>
	/// Returns true for any car.
	/// </summary>
	public bool checkAvaiable(RocketCar aiCar)
	{
		return true;	
	}
	
	/// <summary>
	/// Removes matching entries for aiCar from the list of the given path. pathNum must be a valid
	/// index into pathInfo.
	/// </summary>
	public void RemoveCar(int pathNum, RocketCar aiCar)
	{
		for(int i = 0; i < pathInfo[pathNum].aiCars.Count; i++)
		{
			if(pathInfo[pathNum].aiCars[i] == aiCar)
			{
				pathInfo[pathNum].aiCars.RemoveAt(i);
			}
		}
	}
}
