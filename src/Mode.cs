using UnityEngine;

/// <summary>
/// Empty behaviour with no logic.
/// </summary>
public class Mode : MonoBehaviour
{
	void Start ()
	{	
	
	}

	// Update is called once per frame
	void Update ()
	{	
	
	}
}
