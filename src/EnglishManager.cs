/*
 * Runs a letter-reading mini-game. Init reads a class level from stored data and picks a number of
 * steps. For each step it picks a type (0 is single random letters A–D, 1 is the letters of a
 * sentence) and how many items to spawn. While the game is not paused, Update spawns tiles through
 * GenWord, routes the A–D keys to WordJudge and shows the running percentage of correct answers.
 * Tiles scroll left and call WordDisappear when they leave the screen. When a step's tiles are all
 * gone, a 3-second countdown leads to ChangeType, and after the last step Over records the result
 * on the mode manager.
 */
using UnityEngine;
public class EnglishManager : MonoBehaviour {
	private int levelNum;	
	public WordCache cache;
	public UILabel labelInfo;
	public UILabel labelCurrent;
	private int stepNum;	
	private int nowStep;
	
	private int nowNum;
	private int nowSentence;
	private string[] sentenceWords;
	
	private int nowLen;	
	private int nowType;
	
	[System.NonSerialized]
	public float Speed;
	
	private int allNum;
	private int correctNum;
	
	private readonly int Width = 70;
	/// <summary>
	/// Rows are levels 0–3 and columns are steps, and each row has as many entries as GetStep
	/// returns for that level. Each entry is the number of letters (type 0) or whole sentences
	/// (type 1) a step spawns; for example, level 2 step 1 is type 1 with 3 sentences.
	/// </summary>
	private readonly int[][] wordLen = new int[][]{
		new int[]{15,15},
		new int[]{3,3},
		new int[]{20,3,10},
		new int[]{5,2,15,3,5,2}
	};
	
	/// <summary>
	/// Spawn x for tiles; tiles are recycled once they pass -StartX, so each one scrolls across
	/// 2*StartX.
	/// </summary>
	[System.NonSerialized]
	public int StartX = 300;
	[System.NonSerialized]
	public int StartY = 15;
	
	public EnglishButton[] button;
	
	private DialogEnglish dialog;
	
	private int correctPercent;
	
	/// <summary>
	/// Each button gets its array index. InitType shows indexes 0–3 in letter mode and index 4 in
	/// sentence mode.
	/// </summary>
	void Awake(){
		for (int i=0;i<button.Length;i++){
			button[i].Init(i);
		}
	}
	
	// Use this for initialization
	void Start () {
	}	
	
	float genTime;
	float genInterval;
	
	float changeTime;
	
	Vector3 defPos = Vector3.zero;
	
	public void Init (int levelNum,DialogEnglish dialog) {
		
		this.dialog = dialog;
		
		// The passed levelNum is replaced by the stored class number at index 2. A value of 5 is
		// folded into 4, which GetStep and GetLen treat as the randomized top level.
		levelNum = AppManager.Instance.StoreManager.gameData.ClassNum[2];
		if(levelNum == 5)
			levelNum = 4;
		
		cache.Init(this.transform);
		this.levelNum = levelNum;
		this.stepNum = GetStep(levelNum);
		
		
		nowStep = 0;
		nowNum = 0;
		
		nowType = GetType(levelNum,nowStep);
		
		nowLen = GetLen(levelNum,nowStep,nowType);
		
		
		InitType();
		
		// A large genTime makes the first word spawn on the very first GenWord call instead of
		// waiting genInterval.
		genTime = 100;
		// A changeTime of -1 means no mode-switch countdown is running.
		changeTime = -1;
		
		labelInfo.gameObject.SetActiveRecursively(false);
		
		allNum =0;
		correctNum=0;
	}
	
	/// <summary>
	/// Sets the scroll speed for the current type and shows either the four letter buttons or the
	/// single sentence button. Sentence mode also picks a random sentence from
	/// GlobeData.EnglishClass and splits it into words.
	/// </summary>
	void InitType(bool isFast = false)
	{
		if(nowType == 0)
		{
			
			if(isFast)
				Speed = 280;
			else
				Speed = 230;
			
				for(int i=0;i<5;i++)
				{
					if(i<4)
						button[i].gameObject.SetActiveRecursively(true);
					else
						button[i].gameObject.SetActiveRecursively(false);
				}
			
		}
		else
		{
			if(isFast)
				Speed = 250;
			else
				Speed = 200;
			
			
			for(int i=0;i<5;i++)
			{
				if(i<4)
					button[i].gameObject.SetActiveRecursively(false);
				else
					button[i].gameObject.SetActiveRecursively(true);
			}
				
			nowSentence = 0;
			sentenceWords = GlobeData.EnglishClass[Random.Range(0,GlobeData.EnglishClass.Length)].Split(' ');
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!AppManager.Instance.ModeManager.ClassPasue)
		{
			GenWord();
		}
		
		if(Input.GetKeyDown(KeyCode.A))
		{
			WordJudge(0);
		}
		if(Input.GetKeyDown(KeyCode.B))
		{
			WordJudge(1);
		}
		if(Input.GetKeyDown(KeyCode.C))
		{
			WordJudge(2);
		}
		if(Input.GetKeyDown(KeyCode.D))
		{
			WordJudge(3);
		}
		
		// With nothing judged yet, the display shows 100%.
		if(allNum == 0)
		{
			correctPercent = 100;
		}
		else			
		{
	
			// Example: 7 correct out of 9 gives (int)77.7, which is 77.
			correctPercent = (int)(correctNum* 100.0f/allNum);
			if(correctPercent>100)
				correctPercent = 100;
		}
		
		labelCurrent.text = "Current: " + correctPercent + "%";
	}
	
	/// <summary>
	/// Each frame it either counts down the mode-switch timer or spawns the next item once
	/// genInterval has passed.
	/// </summary>
	void GenWord()
	{
		if(changeTime > 0)
		{
			changeTime -= Time.deltaTime;
			
			labelInfo.text = "Switch mode after "+(int)changeTime + "s";
			
			if(changeTime <=0)
			{
				labelInfo.gameObject.SetActiveRecursively(false);
				// The switch happens only if the step has spawned all its items. When leaving the
				// next-to-last step, the last step runs at the faster speed.
				if(nowNum == nowLen && nowStep<stepNum)
				{
					if(nowStep == stepNum-2)
					{
						ChangeType(true);
					}
					else
						ChangeType(false);
				}
			}
			
		}
		else
		{
			genTime+=Time.deltaTime;
			
			if(genTime > genInterval)
			{
				genTime = 0;
				if(nowType == 0)
				{
					if(nowNum<nowLen)
					{
						GameObject word = cache.Get();
						defPos.x = StartX;
						defPos.y = StartY;
						word.transform.localPosition = defPos;
						
						word.GetComponent<EnglishWord>().InitWord();
					
						// Letters are spaced 3.5 tile widths apart. At Speed 230 and Width 70 this
						// is 3.5*70/230, about 1.07 s.
						genInterval = 3.5f * Width/Speed;
						
						nowNum++;
					}
				}
				else
				{
					if(nowNum<nowLen && nowSentence <sentenceWords.Length)
					{
						
						// Each character of the current sentence word becomes its own tile, placed
						// Width apart to the right of StartX and tagged with the word index as its
						// group.
						for(int i=0;i<sentenceWords[nowSentence].Length;i++)
						{
							GameObject word = cache.Get();
							
							defPos.x = StartX+i*Width;
							defPos.y = StartY;
							word.transform.localPosition = defPos;	
							
							word.GetComponent<EnglishWord>().InitSentence(sentenceWords[nowSentence][i],nowSentence);
						}
						
						// Waits for the word plus a 1.5-tile gap to scroll by. A 4-letter word at
						// Speed 200 gives 5.5*70/200 = 1.925 s.
						genInterval = (sentenceWords[nowSentence].Length+1.5f) * Width/Speed;
						
						
						nowSentence++;
						
						
						// A sentence counts toward nowLen only after its last word is spawned;
						// then a new sentence is picked.
						if(nowSentence == sentenceWords.Length)
						{
							nowNum++;
							nowSentence = 0;
							
							sentenceWords = GlobeData.EnglishClass[Random.Range(0,GlobeData.EnglishClass.Length)].Split(' ');
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Moves to the next step and resets the counters, type, length and speed as Init does. When
	/// nowStep reaches stepNum, nothing is reset.
	/// </summary>
	public void ChangeType(bool isFast)
	{
		nowStep++;
		
		if(nowStep != stepNum)
		{
			genTime = 100;
			nowNum = 0;
			nowType = GetType(levelNum,nowStep);
			
			nowLen = GetLen(levelNum,nowStep,nowType);
			InitType(isFast);
		}
		
	}
	
	
	/// <summary>
	/// Each tile calls this as it scrolls off, before returning itself to the cache. So when
	/// isLastInScene sees a count of 1, the calling tile is the last one on screen.
	/// </summary>
	public void WordDisappear(bool isClick)
	{
		if(isClick)
			correctNum++;
			
		allNum++;
		
		
		// All items of a non-final step have spawned and no countdown is running, so a 3-second
		// switch countdown starts and the info label is shown.
		if(nowNum == nowLen && nowStep < stepNum-1 && changeTime<0 && cache.isLastInScene())
		{
			changeTime = 3;
			labelInfo.gameObject.SetActiveRecursively(true);
		}
		else if(nowStep == stepNum-1 && cache.isLastInScene() && nowNum == nowLen)
		{
			Over(true);
		}
	}
	
	
	/// <summary>
	/// Levels 4 and above pick 5 to 7 steps, because the integer upper bound of Random.Range is
	/// exclusive.
	/// </summary>
	private int GetStep(int num)
	{
		
		switch(num)
		{
			case 0:
			case 1:		return 2;
			case 2:		return 3;
			case 3:		return 6;
			case 4:		return Random.Range(5,8);
			default:	return Random.Range(5,8);
				
		}
		
	}
	
	
	/// <summary>
	/// Levels 0 and 1 keep one type throughout. Higher levels alternate, starting with letters on
	/// step 0.
	/// </summary>
	private int GetType(int num,int step)
	{
		switch(num)
		{
			case 0:
			{
				return 0;					
			}
			
			case 1:
			{
				return 1;					
			}
			
			case 2:
			case 3:
			case 4:
			{
				return step%2;					
			}			
				
			default:
			{
				return step%2;
			}
		}
	}
	
	/// <summary>
	/// Level 4 and above draws 4–19 letters or 1–3 sentences per step; lower levels read the fixed
	/// wordLen table.
	/// </summary>
	private int GetLen(int num,int step,int type)
	{
		if(num>=4)
		{
			if(type == 0)
				return Random.Range(4,20);
			else
				return Random.Range(1,4);
				
		}
		else
			return wordLen[num][step];
	}
	
	
	/// <summary>
	/// Passes the pressed key's index to the cache, which tests at most one tile in the hit zone.
	/// </summary>
	public void WordJudge(int id)
	{
		if(cache.IsClickWord(id))
		{
			
		}

	}
	
	/// <summary>
	/// Makes sure Over closes the dialog and writes the result only once.
	/// </summary>
	bool isOver;
	
	public void Over(bool finished)
	{
		if(isOver)
			return;
		
		isOver = true;
		
		dialog.Close();
		
		// Passing needs the class run to its end and strictly more than 80% correct.
		if(finished && correctNum*1.0f/allNum > 0.8f)
		{
			AppManager.Instance.ModeManager.ClassDone = true;
		}
		else
		{
			AppManager.Instance.ModeManager.ClassDone = false;
		}
		AppManager.Instance.ModeManager.GameIsOver = true;
		
	}
	
}
