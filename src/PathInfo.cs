/*
 * Holds the AI cars registered on one path; AddCar appends without checking for duplicates.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathInfo : MonoBehaviour {
	public List<RocketCar> aiCars;


	public void AddCar(RocketCar car)
	{
		aiCars.Add(car);
	}
}
