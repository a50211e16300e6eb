/*
 * Controls one grid cell in a BiologyManager board. Init stores the cell's row, column and id, and
 * shows exactly one of its four child variants. A debounced click reports the cell to the manager.
 * StartDisappear fades the sprite out, calls SetLine and hides the cell. StartMove slides the cell
 * to a new local y. Both animations first stop any running coroutine, so a newer call replaces an
 * older one.
 */
using UnityEngine;
using System.Collections;

public class BiologyBook : MonoBehaviour {

	GameObject[] child;	// 下级级物体
	BiologyManager Manager;	// 管理类
	UISprite sprite;	// 自身
	float fadeTime = 0.3f;	// 消亡速度
	int id;// 当前物体的id
	int h,w;// id
	float ClickTime;// 单击时间，规定多长时间内不能点击另一只

	void Awake () {
		child = new GameObject[4];
		// The first four children must exist, because GetChild throws for a missing index.
		for (int i = 0; i < 4; i ++) {
			child[i] = transform.GetChild(i).gameObject;
		}
		sprite = GetComponent<UISprite> ();
	}
	
	void Start () {
	
		Manager = gameObject.GetFirstComponentUpward<BiologyManager> ();
	}

	public void Init(int h,int w,int id,int num)
	{
		this.h = h;
		this.w = w;
		this.id = id;
		for (int i = 0; i< 4; i++) {
			if(i==num){
				child[i].gameObject.SetActiveRecursively(true);
			}else{
				child[i].gameObject.SetActiveRecursively(false);

			}
		}
	}

	void Update () {

	}

	public void OnClick()
	{
		// A click is ignored until 0.5 s after the last accepted click.
		if(ClickTime < Time.timeSinceLevelLoad){
			ClickTime = Time.timeSinceLevelLoad+0.5f;
		Manager.BookClick (h, w, id);
		}
	}

	public void StartDisappear()
	{
		StopAllCoroutines ();
		StartCoroutine (disappear ());
	}

	IEnumerator disappear()
	{
		float t = fadeTime;
		while (t > 0) {
			t-=Time.deltaTime;
			// Alpha falls linearly from 1 to 0 over fadeTime.
			sprite.alpha = t/fadeTime;
			yield return null;
		}
		Manager.SetLine ();
		sprite.gameObject.SetActiveRecursively (false);
	}

	public void StartMove(float y)
	{
		StopAllCoroutines ();
		StartCoroutine (move (y));
	}
	Vector3 pos = Vector3.zero;
	IEnumerator move(float y)
	{
		// This 0.3 s wait matches fadeTime, so the slide begins after a fade has finished.
		yield return new WaitForSeconds(0.3f);
		pos.x = transform.localPosition.x;
		pos.y = transform.localPosition.y;
		while (true) {
			pos.y = Mathf.Lerp(pos.y,y,Time.deltaTime*10);
			transform.localPosition = pos;
			// The stop test is signed. The loop ends once pos.y is less than 0.1 above y, or
			// anywhere below it, and the cell then snaps exactly to y.
			if(pos.y-y<0.1f)
				break;
			yield return null;
		}
		pos.y = y;
		transform.localPosition = pos;
	}
}
