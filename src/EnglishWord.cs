/*
 * A scrolling tile of the letter game. InitWord or InitSentence sets its text and answer id, and
 * Update moves it left at the manager's Speed. When it passes -StartX, it reports whether it was
 * hit and returns itself to the word cache.
 */
using UnityEngine;

public class EnglishWord : MonoBehaviour {
	
	EnglishManager Manager;
	[System.NonSerialized]
	public int group;
	
	public UILabel label;
	public bool isClick;
	
	public UITweener tween;
	
	int id;
	
	bool isActive;
	
	Vector3 pos;
	
	
	// Use this for initialization
	void Start () {
		Manager = gameObject.GetFirstComponentUpward<EnglishManager>();
		tween = gameObject.GetComponent<UITweener>();
	}
	
	public void InitWord()
	{
		isActive = true;
		pos = this.transform.localPosition;
		
		id = Random.Range(0,4);
		
		// id 0–3 maps to the letters A–D (65 is 'A'), the same indexes the A–D keys send to
		// WordJudge.
		label.text = ((char)(65+id)).ToString();
		
		group = -1;
		
		GetComponent<UISprite>().color = Color.white;
		
		isClick = false;
		
		transform.localScale = Vector3.one;
	}
	
	public void InitSentence(char ch,int group)
	{
		isActive = true;
		pos = this.transform.localPosition;
		
		label.text = ch.ToString();
		// Sentence tiles use id 4, outside the 0–3 range the A–D keys send.
		id = 4;
		
		this.group = group;
		GetComponent<UISprite>().color = Color.white;
		
		transform.localScale = Vector3.one;
		
		isClick = false;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(isActive)
		{
			// Only x is read back from the transform each frame; y and z stay at the values
			// captured at init.
			pos.x = this.transform.localPosition.x;
			
			pos.x -= Time.deltaTime*Manager.Speed;
			this.transform.localPosition = pos;
			
			if(pos.x< -Manager.StartX)
			{
				isActive = false;
				Manager.WordDisappear(isClick);
				
				Manager.cache.Return(this.gameObject);
			}
		}
	}
	
	/// <summary>
	/// A matching id marks the tile as hit, replays its tween and turns it green. A wrong id leaves
	/// it unchanged.
	/// </summary>
	public void Finish(int id)
	{
		if(this.id == id)
		{
			isClick = true;
			
			tween.ResetToBeginning();
			tween.PlayForward();
			
			GetComponent<UISprite>().color = Color.green;
			
		
		}
		
	}
	
}
