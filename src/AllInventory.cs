/*
 * Holds an array of image GameObjects, set in the inspector, with no behaviour of its own.
 */
using UnityEngine;

public class AllInventory : MonoBehaviour {

	public GameObject[] Imgs;
	
}
