/*
 * Runs one basketball round in one of two modes chosen by BasketballData.Type. In E_Chance mode a
 * timer counts down and the target is a number of scored balls. In the other mode there is a
 * limited number of throws, each score refunds one throw, and the target is a points total. Start
 * derives the limits, optionally taking them from the level tables, and finds the fifteen "v"
 * spawn points. Update drives the HUD labels and the end conditions. AddScore is fed by the hoop
 * triggers, and Over records whether ClassDone was reached.
 */
using UnityEngine;

public class BasketBallManager : MonoBehaviour {
	BasketBallCache BasketBallCache;

	[System.NonSerialized]
	public  Transform[] PlayerPos;
	[System.NonSerialized]
	public BasketballData BasketballData;
	[System.NonSerialized]
	public BasketPlayerControl PlayerControl;
	[System.NonSerialized]
	public int ballNum;
	[System.NonSerialized]
	public float gameTime;
	[System.NonSerialized]
	public int chance;
	[System.NonSerialized]
	public int aimScore;
	[System.NonSerialized]
	public float score;
	[System.NonSerialized]
	public int ClassLevelNum;
	Vector3 defPos = new Vector3(-0.05f, 0.16f, 0f);

	public bool isClass;

	/// <summary>
	/// These three arrays are parallel and indexed by level 0 to 4. For example, level 1 gives type
	/// 1 with PropNum 1000 and BallNum 5.
	/// </summary>
	int[] ClassType=new int[]{0,1,0,1,0};//类型 投篮或者得分
	int[] ClassNum=new int[]{60,1000,60,1300,90};//预定时间或记分
	int[] ClassBall=new int[]{5,5,8,8,15};//预定球数或次数

	void InitClass()
	{
		MonoInstance<UIPlaying>.Instance.HideClassInfo ();
		// Level 5 has no table entry, so it is clamped to index 4.
		ClassLevelNum=AppManager.Instance.StoreManager.gameData.ClassNum[3];

		//5關不存在 調用最后一關
		if(ClassLevelNum==5)ClassLevelNum=4;

		isClass=true;
		BasketballData.Type=(E_BasketType)(ClassType[ClassLevelNum]);
		BasketballData.PropNum=ClassNum[ClassLevelNum];
		BasketballData.BallNum=ClassBall[ClassLevelNum];
		
		
		if (BasketballData.Type == E_BasketType.E_Chance) {
			MonoInstance<UIPlaying>.Instance.aimBlackBoard.Show("Shoot "+BasketballData.BallNum+" balls");
		}else
		{
			MonoInstance<UIPlaying>.Instance.aimBlackBoard.Show("Win "+BasketballData.PropNum+" scores");
		}
	}
	
	void Start () {


		
		isOver = false;
		score = 0;
		isClass = false;

		// InitClass runs before the mode split so that its table values feed the limits below.
		if(AppManager.Instance.ModeManager.ClassNum==3)
			InitClass();

		// In E_Chance mode PropNum is seconds and BallNum is the ball target, and chance is set to
		// 1000 so throws rarely run out. Otherwise the timer is parked at 1000, PropNum is the
		// score target and BallNum is the throw count.
		if (BasketballData.Type == E_BasketType.E_Chance) {
			gameTime = BasketballData.PropNum;
			ballNum = BasketballData.BallNum;
			chance = 1000;
		} else {
			gameTime = 1000f;
			aimScore = BasketballData.PropNum;
			chance = BasketballData.BallNum;
		}

		// Spawn points are the children named "v0" to "v14", and ChangePos picks one of them by
		// index.
		PlayerPos = new Transform[15];
		for (int i = 0; i<15; i++) {
			PlayerPos[i] = transform.FindChild("v"+i);
		}

		BasketBallCache = GetComponent<BasketBallCache> ();
		PlayerControl = GetComponent<BasketPlayerControl> ();
		BasketBallCache.Init ();

		ShellManager.Instance.TutorialMenu.hand[5].SetActiveRecursively(true);

	}

	/// <summary>
	/// Returns null when the cache has no ball. Otherwise it parents the ball to the owner's right
	/// hand at defPos.
	/// </summary>
	public GameObject GetBall ()
	{ 
		GameObject ball = BasketBallCache.Get ();
		if (ball == null) return null;
		ball.transform.parent = Player.Instance.Owner.TransformRightHand;
		ball.transform.localPosition = defPos;
		return ball;

	}

	void Update () {
		if (BasketballData.Type ==E_BasketType.E_Chance) {

			if(gameTime>=0)
				MonoInstance<UIPlaying>.Instance.basketLabel[0].text="Time: "+gameTime.ToString("f2");
			else
				MonoInstance<UIPlaying>.Instance.basketLabel[0].text="Time: 0.00";

			MonoInstance<UIPlaying>.Instance.basketLabel[1].text="Ball: "+PlayerControl.ScoreNum;

			// Once gameTime drops below 0 this block stops running, so Over is scheduled a single
			// time, 2 s later.
			if(gameTime>=0)
			{
				gameTime-=Time.deltaTime;
				if(gameTime<0){

					Invoke("Over",2);
				}
			}

		} else {

			MonoInstance<UIPlaying>.Instance.basketLabel[0].text="Chance: "+chance;
			MonoInstance<UIPlaying>.Instance.basketLabel[1].text="Score: "+score;
			// scoreTime counts only while no throws are left, and a refunded chance resets it.
			// After 3 s at zero, Over is called, and it is called every later frame too.
			if(chance==0)
			{
				scoreTime+=Time.deltaTime;
			}else
			{
				scoreTime=0;
			}

			if(scoreTime>3)
				Over();

		}





	}

	float scoreTime = 0;
	float hitTime = 0;
	public void AddScore (int id) {

		// Trigger 0 opens a 0.3 s window, and any other trigger scores only inside that window.
		// Example: trigger 0 fires at t = 5.0, so hitTime becomes 5.3. Trigger 1 at 5.2 scores,
		// but at 5.4 it is ignored.
		if(id==0)
		{
			hitTime=Time.timeSinceLevelLoad+0.3f;
		}else
		{
			if(Time.timeSinceLevelLoad>hitTime)
				return;
			PlayerControl.ScoreNum++;
			chance++;
			// Each basket adds 100 points and refunds the throw.
			score+=100;
		}



	}

	bool isOver = false;

	public void Over () {

		// This guard makes repeated calls from Update and Invoke do nothing after the first call.
		if(isOver)
		{
			return;
		}

		isOver=true;
		BasketBallCache.Reset ();
		Player.Instance.Owner.EndBasketball ();
		AppManager.Instance.ModeManager.GameIsOver = true;

		// ClassDone compares against the target of the active mode: scored balls against ballNum,
		// or points against aimScore.
		if(BasketballData.Type ==E_BasketType.E_Chance)
		{
			if (PlayerControl.ScoreNum >= ballNum)
				AppManager.Instance.ModeManager.ClassDone=true;
			else
				AppManager.Instance.ModeManager.ClassDone=false;
		}else
		{
			if (score >= aimScore)
				AppManager.Instance.ModeManager.ClassDone=true;
			else
				AppManager.Instance.ModeManager.ClassDone=false;
		}

	}

	void OnDestroy() {
		BasketBallCache.Reset ();
	}
}
