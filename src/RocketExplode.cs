/*
 * Plays an explosion at a given position as four frames, each shown for 0.3 s in turn. Meanwhile
 * Update moves the effect down at the manager's Speed, the same way a car with Speed 0 moves.
 */
using UnityEngine;
using System.Collections;

public class RocketExplode : MonoBehaviour {
	
	RocketManager Manager;
	public GameObject[] arry;
	
	Vector3 curPos;
	
	// Use this for initialization
	void Start () {
		Manager = gameObject.GetFirstComponentUpward<RocketManager>();
	}
	
	public void StartExplode(Vector3 pos)
	{
		StartCoroutine(Begin(pos));
	}
	
	// Update is called once per frame
	void Update () {

		curPos = transform.localPosition;
		curPos.y-=Time.deltaTime*Manager.Speed;
		transform.localPosition = curPos;
	}
	
	/// <summary>
	/// arry needs at least four entries. The sequence lasts 1.2 s and ends with every frame hidden.
	/// </summary>
	IEnumerator Begin(Vector3 pos)
	{
		gameObject.transform.localPosition = pos;
		
		arry[0].SetActiveRecursively(true);
		yield return new WaitForSeconds (0.3f);
		
		arry[0].SetActiveRecursively(false);
		arry[1].SetActiveRecursively(true);
		yield return new WaitForSeconds (0.3f);
		
		arry[1].SetActiveRecursively(false);
		arry[2].SetActiveRecursively(true);
		
		yield return new WaitForSeconds (0.3f);
		
		arry[2].SetActiveRecursively(false);
		arry[3].SetActiveRecursively(true);
		
		yield return new WaitForSeconds (0.3f);
		
		arry[3].SetActiveRecursively(false);
	}
}
