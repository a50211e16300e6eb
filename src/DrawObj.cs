/*
 * In the editor, ticking flag places one copy of cube under each grandchild of this object and
 * clears the flag.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DrawObj : MonoBehaviour {

	public GameObject cube;
	public bool flag;
	// Update is called once per frame
	void Update () {
		if(flag){
			flag = false;
			for(int i=0;i<transform.childCount;i++){
				for(int j=0;j<transform.GetChild(i).childCount;j++){
					GameObject obj = Instantiate(cube);
					obj.transform.parent = transform.GetChild(i).GetChild(j);
					// Set after parenting, so each copy sits at its grandchild's origin.
					obj.transform.localPosition = Vector3.zero;
				}
			}
		}
	}
}
