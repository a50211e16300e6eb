/*
 * Turns a vertical swipe into a basketball throw. Down records the swipe start, moves accumulate
 * swipeTime, and up checks the swipe, then takes a ball from the manager. Throw runs 0.8 s later
 * and applies a force from SetLaunchForce. That force depends on the player's distance to
 * pointPos, the swipe length and swipeTime. isThrowing blocks another throw for 1.5 s, and every
 * third throw moves the player to a random spawn point.
 */
using UnityEngine;
using System.Collections;

public class BasketPlayerControl : MonoBehaviour {

	private float originalRotationValue;
	private float rotationValue;

	private Vector2 swipeStart;
	private Vector2 lastInputPos;
	private float swipeTime;
	private bool swipeTimerStarted;

	private bool inputDown;
	private bool inputDisabled;

	private int myInputId;

	private float launchForce;

	GameObject basketball;

	BasketBallManager BasketManager;
	Transform cacheTransform;

	[System.Serializable]
	public class PlayerTuning {
		//swipe control：滑動時間，也就是投多遠
		public float minSwipeDistance;//控制投出去的力量(最小)
		public float maxSwipeDistance;//控制投出去的力量(最大)
		public float maxSwipeTime;//最多能滑動多長時間
	}
	public PlayerTuning common;

	void ResetRotation() {
		originalRotationValue = cacheTransform.eulerAngles.y;
		rotationValue = 0f;
	}
	
	void Start () {
		
		AppManager.Instance.ModeManager.BasketRatio=0;
		
		ChangePosMark = 0;
		ThrowNum = 0;
		ScoreNum = 0;

		BasketManager = GetComponent<BasketBallManager> ();
		cacheTransform = transform;
		// The reference point sits 3.7 units behind the object's origin in local space and is
		// converted to world space once, in Start.
		pointPos = transform.TransformPoint (new Vector3 (0, -0.03f, -3.7f));
	}
	
	public void InputDown(int inputId, Vector2 inputPos) {
		ShellManager.Instance.TutorialMenu.hand[5].SetActiveRecursively(false);
		StartCoroutine(Shoot(inputId, inputPos));
	}
	
	public void InputMove(int inputId, Vector2 inputPos) {
		StartCoroutine(FaceTarget(inputId, inputPos));
	}
	
	public void InputUp(int inputId, Vector2 inputPos) {
		StartCoroutine(Release(inputId, inputPos));
	}

	float GetDPI() {
		float dpi = Screen.dpi;
		// Screen.dpi is 0 when the platform cannot report it, so 221 is used as a fallback.
		if(dpi==0)dpi=221;
		return dpi;
	}

	void Update() {
		// The guard avoids dividing by zero before the first throw.
		if (ThrowNum != 0)
			AppManager.Instance.ModeManager.BasketRatio=ScoreNum * 1.0f / ThrowNum;

		// time is reset to 0 in Release, so the lock ends about 1.5 s after the throw starts.
		if(isThrowing){
			time+=Time.deltaTime;
			if(time>1.5f)
				isThrowing=false;
		}
	}

	//投篮
	private IEnumerator Release(int id, Vector2 inputPos) {
		inputDown = false;
		
		yield return new WaitForEndOfFrame();
		
		// The swipe is measured as a fraction of screen height. Example: height 1000, start y 200,
		// release y 350 gives 0.15, which passes the 0.1 minimum.
		float swipeDistance = ((inputPos.y - swipeStart.y) / Screen.height);
		float minScreenDistance = 0.1f;
		
		myInputId = -1;

		if (isThrowing) {
			print("throwing");
			yield break;
		}

		// A throw needs an upward swipe of at least 10% of the screen, time left on the clock and
		// at least one chance.
		if (swipeDistance < minScreenDistance || inputPos.y < swipeStart.y 
		    || BasketManager.gameTime < 0f || BasketManager.chance <= 0) {
			print("not throw ball");
			yield break;
		}


		isThrowing = true;
		time = 0;



		basketball = BasketManager.GetBall ();
		// With every ball of the pool still in the air there is nothing to throw.
		if (basketball == null) yield break;


		Player.Instance.Owner.StartThrowBasketball ();

		SetLaunchForce(swipeDistance, swipeTime);

		// The 0.8 s delay comes after StartThrowBasketball, and the launch force is already stored
		// by then.
		Invoke ("Throw" ,0.8f);

	}
	public void Throw () {
		BasketManager.chance--;
		ThrowNum ++;


		//篮球执行投球运动
		basketball.transform.parent = null;
		basketball.GetComponent<Rigidbody> ().isKinematic = false;

		// The horizontal part follows the owner's forward direction and the vertical part is fixed
		// at 2. Acceleration mode makes the push independent of the ball's mass.
		Vector3 dir = new Vector3(Player.Instance.Owner.Transform.forward.x,2f, Player.Instance.Owner.Transform.forward.z);

		basketball.GetComponent<Rigidbody> ().AddForce (dir*launchForce ,ForceMode.Acceleration);

		Invoke ("ChangePos" ,0.2f);

	}

	int ChangePosMark = 0;
	//投篮三次后换位置
	void ChangePos () {


		ChangePosMark ++;

		// Every third call resets the counter and relocates the player.
		if (ChangePosMark == 3) {

			ChangePosMark =0;
			int posIndex = 0;
			// The loop rerolls until the index differs from the previous spot, so the player never
			// lands on the same point twice in a row.
			while (true) {
				posIndex = Random.Range (0, 15);
				if (posIndex != prePosIndex) {
					prePosIndex = posIndex;
					break;
				}
			}
		
			Vector3 playerPos = BasketManager.PlayerPos [posIndex].position;
			// The player's own height is kept, and the look target is flattened to that height so
			// the turn is horizontal only.
			playerPos.y = Player.Instance.Owner.Transform.position.y;

			Player.Instance.Owner.Transform.position = playerPos;
			Vector3 lookPos = BasketManager.transform.position;
			lookPos.y = Player.Instance.Owner.Transform.position.y;

			Player.Instance.Owner.Transform.LookAt(lookPos);
		}
	}
	
	public int ThrowNum = 0;
	public int ScoreNum = 0;

	//设定投球力量
	private float minShotDistance = 3.0f;
	private float maxShotDistance = 8.0f;
	
	Vector3 pointPos;

	private void SetLaunchForce(float swipeDistance, float swipeDuration) {
		
		GameTuning tuning = GameTuning.instance;
		float nearMinForce = tuning.playerTuning.nearMinForce;
		float nearMaxForce = tuning.playerTuning.nearMaxForce;
		
		float midMinForce = tuning.playerTuning.midMinForce;
		float midMaxForce = tuning.playerTuning.midMaxForce;
		
		float farMinForce = tuning.playerTuning.farMinForce;
		float farMaxForce = tuning.playerTuning.farMaxForce;
		
		float swipeSpeedFactor = tuning.playerTuning.swipeSpeedFactor;
		float swipeDistanceFactor = tuning.playerTuning.swipeDistanceFactor;
		
		// Distance is mapped so that 3 units gives 0 and 8 units gives 1. Example: 6.5 gives (6.5
		// - 3) / 5 = 0.7.
		float targetDistance = Vector3.Distance(pointPos,Player.Instance.Owner.Transform.position) - minShotDistance;

		targetDistance = targetDistance / (maxShotDistance - minShotDistance);


		float dynamicMaxForce;
		float dynamicMinForce;

		// Below 0.5 the bounds blend from near to mid, and from 0.5 up they blend from mid to far.
		// Example: 0.7 gives a factor of (0.7 - 0.5) * 2 = 0.4 toward the far values.
		if(targetDistance>=0.5f)
		{
			dynamicMaxForce=midMaxForce+(farMaxForce-midMaxForce)*(targetDistance-0.5f)*2;
			dynamicMinForce=midMinForce+(farMinForce-midMinForce)*(targetDistance-0.5f)*2;
		}else
		{
			dynamicMaxForce=nearMaxForce+(midMaxForce-nearMaxForce)*targetDistance*2;
			dynamicMinForce=nearMinForce+(midMinForce-nearMinForce)*targetDistance*2;
		}

		float dynamicForceRange = dynamicMaxForce - dynamicMinForce;
		float minSwipeDistance = this.common.minSwipeDistance;
		// This holds the width of the swipe band, not its maximum. The swipe is clamped into that
		// band and then normalised to the range 0 to 1.
		float maxSwipeDistance = this.common.maxSwipeDistance - minSwipeDistance;
		float swipeDistanceRange = Mathf.Clamp(swipeDistance - minSwipeDistance, 0 ,maxSwipeDistance);
		float swipeDistanceNormalised = swipeDistanceRange / maxSwipeDistance;

		float maxSwipeTime = this.common.maxSwipeTime;
		// This reads the swipeTime field, not the swipeDuration parameter. Less time spent swiping
		// leaves a larger duration and so gives more force.
		float duration = maxSwipeTime - swipeTime;
		float normalisedRange = 1.5f;
		
		// The combined speed and distance term is scaled by 1.5, then clamped so that launchForce
		// stays between dynamicMinForce and dynamicMaxForce.
		float forceRange = Mathf.Clamp((dynamicForceRange * (duration * swipeSpeedFactor + swipeDistanceNormalised * swipeDistanceFactor))  * normalisedRange,  0.0f, dynamicForceRange);
		
		launchForce = dynamicMinForce + forceRange;
		
	}

	//计算投球方向
	private IEnumerator FaceTarget(int id, Vector2 inputPos) {
		
		yield return new WaitForEndOfFrame();
		
		float swipeDistance = ((inputPos.y - swipeStart.y) / Screen.height);
		float minSwipeDistance = 0.5f;

		const float turnSpeed = 100.0f;
		// Sideways travel is converted to inches through the DPI and scaled by turnSpeed.
		rotationValue = ((inputPos.x - swipeStart.x) / GetDPI() * turnSpeed);
		
		// swipeTime grows only on moves where the vertical swipe is still under half the screen
		// height.
		if (swipeDistance < minSwipeDistance) {
			swipeTime += Time.deltaTime;
		}
		
		swipeTimerStarted = true;
		
	}

	//开始滑动
	private IEnumerator Shoot(int id, Vector2 inputPos) {
		
		inputDown = true;
		
		yield return new WaitForEndOfFrame();
		
		// Waiting for the end of the frame means the start point is recorded after that frame's
		// other updates.
		swipeStart = inputPos;
		myInputId = id;
		swipeTime = 0f;
		swipeTimerStarted = true;
		
		yield return null;
	}

	bool isThrowing = false;
	float time = 0;
	
	int prePosIndex = 0;
	
}
