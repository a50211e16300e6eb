using UnityEngine;

/// <summary>
/// Holds only a sumo type; no behaviour.
/// </summary>
public class SumoAI : MonoBehaviour {

    public E_SumoType Type;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
