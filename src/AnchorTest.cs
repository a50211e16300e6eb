using UnityEngine;

/// <summary>
/// Caches its UIWidget on Start; ShowInit and Update do nothing.
/// </summary>
public class AnchorTest : MonoBehaviour {
	private UIWidget root;
		
	// Use this for initialization
	private void Start () {
		root = GetComponent<UIWidget> ();
	}
	
	public void ShowInit() {
	}
	
	
	// Update is called once per frame
	private void Update () {
	}
}
