/*
 * Component that holds a set of RoadInfo entries together in one list.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadInfoList : MonoBehaviour
{
	public List<RoadInfo> roadInfoList;	
}
