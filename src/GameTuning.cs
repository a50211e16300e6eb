/*
 * Keeps the most recently awakened GameTuning in a static field and clears it on destroy.
 * SetLaunchForce reads its near, mid and far force bounds and its swipe factors through instance.
 */
using UnityEngine;

public class GameTuning : MonoBehaviour {

	private static GameTuning _instance;

	[System.Serializable]
	public class PlayerTuning {

		//Force control：投出去的力量
		public float nearMinForce;
		public float nearMaxForce;
		public float midMinForce;
		public float midMaxForce;
		public float farMinForce;
		public float farMaxForce;
		public float swipeSpeedFactor;
		public float swipeDistanceFactor;
	}
	public PlayerTuning playerTuning;

	void Awake() {
		_instance = this;
	}

	void OnDestroy() {
		_instance = null;
	}

	public static GameTuning instance {
		get {
			return _instance;
		}
	}

}
