/*
 * Every flashTime seconds, cycles a set of objects through the positions they started at.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour {
	
	
	public GameObject[] obj;
	
	[System.NonSerialized]
	public Vector3[] pos;
	
	float timeCount;
	
	public float flashTime;
	
	int index;
	// Use this for initialization
	void Start () {
		pos = new Vector3[obj.Length];
		for(int i=0;i<pos.Length;i++)
		{
			pos[i] = obj[i].transform.localPosition;
		}
	}
	
	// Update is called once per frame
	void Update () {
		timeCount += Time.deltaTime;
		if(timeCount>= flashTime)
		{
			timeCount = 0;
			Flash();
		}
	}
	
	/// <summary>
	/// The first call puts every object at its own start position. Each call then shifts index down
	/// by one modulo the count, so with 3 objects, object 0 takes pos[0], then pos[2], then pos[1].
	/// </summary>
	public void Flash()
	{
		for(int i=0;i<obj.Length;i++)
		{
			obj[i].transform.localPosition = pos[(i+index)%obj.Length];	
			
			
		}
		
		index =(index+obj.Length-1)%obj.Length;
	}
}
