/*
 * Data component that describes a road: whether it is straight, its points, and the range of
 * side-wall distances.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadInfo : MonoBehaviour
{
	//道路是直路吗
	public bool straitRoadFlag;
	
	//全部的道路点
	public List<RoadPointInfo> roadPointList;
	
	//侧墙路径最小距离
	public float minSideWalkDis;
	//侧墙路径最大距离
	public float maxSideWalkDis;
}
