/*
 * Keeps an ordered list of PatrolPoint children that define a route, and in the editor draws the
 * route as blue lines with spheres. InsertPatrolPointAt creates a child point, places it between
 * or beyond existing points and renumbers the names of all points; RemovePatrolPointAt removes one
 * point from the list and destroys its object. The cycle flag decides whether the last point links
 * back to the first, both when drawing and when placing new points.
 */
using UnityEngine;
using System.Collections.Generic;

public class PatrolRoute : MonoBehaviour
{
	public List<PatrolPoint> list;
	
	[System.NonSerialized]
	public bool cycle = true;

	void Awake()
	{
		
	}
	
	public int GetIndexOfPatrolPoint(PatrolPoint point)
	{
		int count = list.Count;
		for (int i = 0; i < count; i++)
		{
			if (list[i] == point)
			{
				return i;
			}
		}
		
		// A point that is not in the list also yields 0, the same result as the first point.
		return 0;
	}
	
	public void RemovePatrolPointAt(int index)
	{
		GameObject point = list[index].gameObject;
		list.RemoveAt(index);
		DestroyImmediate(point);
	}

	#region 编辑模式

	void OnDrawGizmos()
	{
		if (list == null)
		{
			list = new List<PatrolPoint>();
		}
		
		if (list.Count == 0)
		{
			return;
		}
		
		Gizmos.color = Color.blue;
		
		Vector3 pos = list[0].transform.position;
		int segmentCount = list.Count;
		if (!cycle)
		{
			segmentCount -= 1;
		}
		for (int i = 0; i < segmentCount; i++)
		{
			if (list[(i + 1) % list.Count] == null)
			{
				continue;
			}
			
			
			Vector3 nextPos = list[(i + 1) % list.Count].transform.position;
			Gizmos.DrawSphere(pos, 2);
			Gizmos.DrawLine(pos, nextPos);
			pos = nextPos;
		} 
	}
	
	//在index前插入一个点
	public GameObject InsertPatrolPointAt(int index)
	{
		GameObject point = new GameObject ("PatrolPoint");
		point.AddComponent ("PatrolPoint");
		point.transform.parent = transform;
		int count = list.Count;
		
		if (count == 0)
		{
			point.transform.localPosition = Vector3.zero;
			list.Add((PatrolPoint)point.GetComponent("PatrolPoint"));
		}
		else
		{
			// Places the new point at the midpoint of the points before and after index; for
			// example, index 0 of 4 on a cycle averages points 3 and 0.
			if (cycle || (index > 0 && index < count || count < 2))
			{
				index %= count;
				int before = index - 1;
				if (before < 0)
				{
					before += count;
				}
				point.transform.position = (list[before].transform.position + list[index].transform.position) * 0.5f;
			}
			else if (index == 0)
			{
				// On an open route, index 0 mirrors point 1 through point 0, so points at (0,0,0)
				// and (2,0,0) give (-2,0,0).
				point.transform.position = list[0].transform.position * 2 - list[1].transform.position;
			}
			else
			{
				point.transform.position = list[count-1].transform.position * 2 - list[count-2].transform.position;
			}
			list.Insert(index, (PatrolPoint)point.GetComponent("PatrolPoint"));
		}
		
		for (int i = 0; i < list.Count; i++)
		{
			// Pads one-digit numbers, so index 8 becomes _point09 and index 9 becomes _point10.
			if (i <9)
			{
				list[i].gameObject.name = name +"_point0"+ (i+1);
			}
			else
			{
				list[i].gameObject.name = name +"_point"+ (i+1);
			}
		}
			
		return point;
	}
	
	public List<GameObject> GetList()
	{
		List<GameObject> points = new List<GameObject>();
		if (list == null || list.Count ==0)
		{
			MonoBehaviour.print ("error list");
			return null;
		}
		
		for (int i = 0; i < list.Count; i++)
		{
			points.Add(list[i].gameObject);
		}
			
		return points;
	}
	#endregion
}
