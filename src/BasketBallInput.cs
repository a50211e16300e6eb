/*
 * Turns mouse input off Android, or one touch per frame on Android, into down, move and up calls
 * on the BasketPlayerControl that Start fetches from the same object. Mouse events always use id
 * -1. Each touch gets a slot id from 0 to 9: its fingerId minus the first fingerId ever seen.
 */
using UnityEngine;

public class BasketBallInput : MonoBehaviour {

	private BasketPlayerControl _ownedPlayer;
	/// <summary>
	/// One flag per slot, set when a slot goes down, so an up is forwarded only for a slot that is
	/// active.
	/// </summary>
	private bool[] isTouchUseFlags=new bool[10];//10个id 用于判定该id是否被启用
	private int initFingerId = -1;//count the finger id in the screen

	void Start () {
		_ownedPlayer = GetComponent<BasketPlayerControl>();
	}
	
	void InputCanceled(int id) {
		
	}
	
	void InputDown(int id, Vector2 inputPos) {
		_ownedPlayer.InputDown(id, inputPos);
	}
	
	void InputMove(int id, Vector2 inputPos) {
		_ownedPlayer.InputMove(id, inputPos);
	}
	
	void InputUp(int id, Vector2 inputPos) {
		_ownedPlayer.InputUp(id, inputPos);
	}
	
	void Update() {
		
		if (Application.platform != RuntimePlatform.Android) {
			if ( Input.GetMouseButtonDown(0) ) {
				InputDown(-1, Input.mousePosition);
			} else if ( Input.GetMouseButtonUp(0) ) {
				InputUp(-1, Input.mousePosition);
			} else if ( Input.GetMouseButton(0) ) {
				InputMove(-1, Input.mousePosition);
			}
		} else {




			if(Input.touchCount > 0){
				int touchCount=0;
				for(int i=0; i< Input.touchCount; i++)
				{
					Touch touch = Input.GetTouch(i);

					// The first fingerId seen becomes the base for every later slot and is never
					// reset afterwards.
					if(initFingerId==-1)
					{
						//begin the game ; the first fingerid
						initFingerId=touch.fingerId;
					}

					//用于显示第几次手指接触屏幕
					Debug.Log (touch.fingerId);

					//set the max id
					if(touch.fingerId>9+initFingerId||touch.fingerId<0+initFingerId)
						continue;

					//set id zero  
					int slot=touch.fingerId-initFingerId;

					// Began marks the slot active and sends a down. Ended or Canceled sends an up
					// only if the slot was active.
					if(touch.phase == TouchPhase.Began) {
						isTouchUseFlags[slot]=true;
						InputDown(slot, touch.position);
					} else if( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
						if(isTouchUseFlags[slot])
						{
							isTouchUseFlags[slot]=false;
							InputUp(slot, touch.position);
						}
					} else {
						// A touch first seen mid-gesture is only marked active this frame, and it
						// sends moves from the next frame on.
						if(!isTouchUseFlags[slot])
							isTouchUseFlags[slot]=true;
						else
							InputMove(slot, touch.position);
					}


					++touchCount;

					// touchCount is always 1 here, so the loop stops after the first in-range
					// touch. Out-of-range touches leave through continue and are not counted.
					if(touchCount>=1)break;

				}
			}
		}
	}

	public BasketPlayerControl ownedPlayer {
		get {
			return _ownedPlayer;
		}
		set {
			_ownedPlayer = value;
		}
	}
	
	
}
