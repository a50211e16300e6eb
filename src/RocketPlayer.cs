/*
 * Drives the player's car from the inputs fx (steering) and fy (throttle), writing the scroll
 * speed into Manager.Speed and sliding the car sideways. Each frame Update runs one of three
 * modes: drifting, spinning after a failed drift, or normal driving. LateUpdate then asks the
 * manager whether the car touches a road edge and ends the game if it does.
 */
using UnityEngine;

public class RocketPlayer : MonoBehaviour {

    public RocketManager Manager;
    public bool isOver = false;
    public int Height;
    public int Width;
    public float fx;
    public float fy;

    /// <summary>
    /// Speed targets: throttle pulls Manager.Speed toward MaxSpeed, and a drift pulls it toward
    /// DriftingSpeed.
    /// </summary>
    float MaxSpeed = 800f;
    float DriftingSpeed = 600f;

	// Use this for initialization
	void Start () {
        curPos = transform.localPosition;
	}

    private float force = 0;

    public bool isDrifting;
    public bool isRight;
    public float DriftTime;

    public bool isRotate;
    public float rotateTime;
    private Vector3 curPos = Vector3.zero;
    
    // Update is called once per frame
    void Update()
    {
        if (isOver)
        {
            return;
        }
        if (isDrifting) {
            // Lerp clamps its factor at 1, so with deltaTime of 0.02 or more the speed jumps
            // straight to DriftingSpeed.
            Manager.Speed = Mathf.Lerp(Manager.Speed, DriftingSpeed, Time.deltaTime * 50);
            if (!isRight)
            {
                transform.localRotation = Quaternion.Euler(0, 0, 25);
                curPos.x = transform.localPosition.x + Time.deltaTime * 100;
            }
            else
            {
                transform.localRotation = Quaternion.Euler(0, 0, -25);
                curPos.x = transform.localPosition.x - Time.deltaTime * 100;
            }
            // Recovery window: StartDrifting sets DriftTime to 0.5, so during the last 0.25 s,
            // steering past 0.2 against the drift (fx below -0.2 when isRight) ends it. DriftTime
            // -1 marks recovery and stops the countdown.
            if (DriftTime < 0.25f) {

                if (isRight) {
                    if (fx < -0.2f) {
                        transform.localRotation = Quaternion.identity;
                        isDrifting = false;
                        DriftTime = -1;
                    }
                } else {
                    if (fx > 0.2f) {
                        transform.localRotation = Quaternion.identity;
                        isDrifting = false;
                        DriftTime = -1;
                    }
                }


            }
            transform.localPosition = Vector3.Lerp(transform.localPosition, curPos, Time.deltaTime * 300);

            if (DriftTime != -1) {
                DriftTime -= Time.deltaTime;
                // Running out the countdown without recovering starts a 1 s spin.
                if (DriftTime < 0) {
                    isRotate = true;
                    isDrifting = false;
                    rotateTime = 1f;
                }
            }
            return;
        }
        if (isRotate) {
            rotateTime -= Time.deltaTime;
            // eulerAngles.z is read as 0 to 360. The spin turns 800 degrees per second and ends
            // upright once rotateTime drops below 0.
            float angle = transform.localRotation.eulerAngles.z;
            if (isRight) {
                angle -= 800 * Time.deltaTime;
            } else {
                angle += 800 * Time.deltaTime;
            }
            transform.localRotation = Quaternion.Euler(0, 0, angle);
            if (rotateTime < 0) {
                transform.localRotation = Quaternion.identity;
                isRotate = false;                
            }
            return;
        }

        if (fy > 0.01) {
            // Throttle fy scales how fast speed rises. With no throttle, speed decays toward 0,
            // closing about 1/6 of the gap per frame at 60 fps.
            Manager.Speed = Mathf.Lerp(Manager.Speed, MaxSpeed, Time.deltaTime * 50 * fy);
        } else {
            Manager.Speed = Mathf.Lerp(Manager.Speed, 0, Time.deltaTime * 10);
        }

        if (fx > 0.01 || fx < -0.01) {
            // Steering moves the target x at fx * 400 units per second.
            curPos.x = transform.localPosition.x + Time.deltaTime * fx * 400;
            transform.localPosition = Vector3.Lerp(transform.localPosition, curPos, Time.deltaTime * 200);
        }

    }

    void LateUpdate()
    {
        if (isOver)
        {
            return;
        }
        // Runs in LateUpdate, after Update has moved the car this frame.
        if (Manager.JudgeCarWall(transform.position, Height, Width))
        {
            Manager.GameOver();
        }
    }

    /// <summary>
    /// Starts a 0.5 s drift toward the given side.
    /// </summary>
    public void StartDrifting(bool isRight) {
        isDrifting = true;
        this.isRight = isRight;
        DriftTime = 0.5f;
    }

    /// <summary>
    /// Clears only the drift and spin modes; RocketManager.Reset clears isOver and the car's pose.
    /// </summary>
    public void Init() {
        isDrifting = false;
        isRotate = false;
    }


}
