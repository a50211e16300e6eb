/*
 * Editor tool that runs one of three operations on root's hierarchy when its inspector flag is
 * ticked. Run adds a BoxCollider to every grandchild of root. Copy rebuilds each collider found on
 * root's children as a new object under copyRoot. Replace matches root's children to replaceRoot's
 * children by name: it copies center and size onto a new collider, or places a copy of copyRoot
 * under replaceNew.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AddBoxCollider : MonoBehaviour {

	public bool runFlag = false;
	public bool copyFlag = false;
	public bool replaceFlag = false;
	public GameObject root;
	public GameObject copyRoot;
	public GameObject replaceRoot;
	public Transform replaceNew;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(runFlag){
			// Each flag is cleared before its call, so the operation runs once per tick instead of
			// on every editor update.
			runFlag = false;
			Run();
		}

		if(copyFlag){
			copyFlag = false;
			Copy();
		}

		if(replaceFlag){
			replaceFlag = false;
			Replace();
		}
	}

	public void Replace(){
		for(int i=0;i<root.transform.childCount;i++){
			for(int j=0;j<replaceRoot.transform.childCount;j++){
				// Every pair is compared, so a child whose name matches several replaceRoot
				// children is handled once per match.
				if(root.transform.GetChild(i).name == replaceRoot.transform.GetChild(j).name){
					if(copyRoot!=null && copyRoot.name == root.transform.GetChild(i).name){
						GameObject box = Instantiate(copyRoot) as GameObject;
						box.transform.parent = replaceNew;
						box.transform.position = root.transform.GetChild(i).position;
						box.transform.rotation = root.transform.GetChild(i).rotation;
					}else{
						BoxCollider bc = root.transform.GetChild(i).gameObject.AddComponent<BoxCollider>();
						// The matched replaceRoot child must carry a BoxCollider.
						bc.center = replaceRoot.transform.GetChild(j).GetComponent<BoxCollider>().center;
						bc.size = replaceRoot.transform.GetChild(j).GetComponent<BoxCollider>().size;

					}
				}
			}
		}
	}

	public void Copy(){
		int count = 0;
		for(int i=0;i<root.transform.childCount;i++){
			BoxCollider bc = root.transform.GetChild(i).gameObject.GetComponent<BoxCollider>();
			Transform tr = root.transform.GetChild(i).transform;
			if(bc!=null){
				GameObject box = new GameObject();
				box.transform.parent = copyRoot.transform;
				// Numbering counts only children that have a collider, so children 0 and 2 with
				// colliders become Box0 and Box1.
				box.name = "Box"+count;
				count++;
				box.transform.position = tr.position;
				box.transform.rotation = tr.rotation;

				BoxCollider bcTemp = box.AddComponent<BoxCollider>();
				bcTemp.center = bc.center;
				bcTemp.size = new Vector3(bc.size.x,bc.size.y,bc.size.z);
				bcTemp.transform.localScale = tr.localScale;

			}
		}
	}

	public void Run(){
		for(int i=0;i<root.transform.childCount;i++){
			for(int j=0;j<root.transform.GetChild(i).childCount;j++){
				root.transform.GetChild(i).GetChild(j).gameObject.AddComponent<BoxCollider>();
			}
		}
	}
}
