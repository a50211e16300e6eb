/*
 * Tags a background piece with its E_BGType and holds its left and right point transforms.
 */
using UnityEngine;

public class RocketBg : MonoBehaviour {
	
	public E_BGType Type;
	
	public Transform[] LeftPoint;
	public Transform[] RightPoint;
	
}
