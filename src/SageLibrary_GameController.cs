/*
 * Drives an agent's animation state machines (Base, UseBat, UseSling, UseObj, Defense) from its
 * BlackBoard and current weapon. Start registers per-state update and exit callbacks and adds
 * footstep events to the run and walk clips. Attack requests enter through TriggerAttack: melee
 * weapons chain combo hits using combNum and the animTime timer, while ranged weapons enter an aim
 * state machine and fire after a short delay. Update counts down the boxing, rest and disrupt
 * timers and clears their flags when they run out. The boxingTime, speed, walkDir, runDir, boxing
 * and restTime fields used throughout are inherited from SageLibrary_BaseController.
 */
using Sage;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

[AddComponentMenu("Sage/Game/SageLibrary_GameController")]
public class SageLibrary_GameController : SageLibrary_BaseController {
    /// <summary>
    /// Fetched in Awake from the same GameObject; nearly every method reads BlackBoard and
    /// WeaponsComponent through it, so it must be set before Start.
    /// </summary>
    AgentHuman Owner;

    /// <summary>
    /// State machine names passed to the SetState*Delegate calls and matched against the
    /// Start_/Stop_/Is_ helpers.
    /// </summary>
    public static readonly string BaseSM = "Base";
    public static readonly string UseSM = "UseBat";
    public static readonly string SlingSM = "UseSling";
    public static readonly string ObjSM = "UseObj";
    public static readonly string DefenseSM = "Defense";
    /// <summary>
    /// Seconds spent in the current attack; 10 means no recent attack, so the animTime &gt; 0.5
    /// checks in TriggerBoxing pass on the first press.
    /// </summary>
    float animTime = 10f;

    #region AddAnimROM
    [System.NonSerialized]
    public bool isBoxing = false;
    [System.NonSerialized]
    public bool isRest = false;
    /// <summary>
    /// Queued combo step: 1 chains from Attack0, 2 chains from Attack1, 0 means nothing is queued.
    /// OnUpdateAttack consumes it.
    /// </summary>
    int combNum;
    /// <summary>
    /// While set, disruptTime counts down from 1 second; when it expires, Update sets BoxingType
    /// back to Normal.
    /// </summary>
    bool isDisrupt;
    float disruptTime;
    /// <summary>
    /// Time the player has held a sling or throw weapon without aiming; after 1 second, the aim
    /// machines are stopped.
    /// </summary>
    float checkViewTime;
    /// <summary>
    /// Deadline on timeSinceLevelLoad, set 0.3 seconds after StartAimAttack; a shot requested
    /// before it is delayed through ShotAttack.
    /// </summary>
    float aimTime;
    /// <summary>
    /// Keeps StopAimAttack from queuing a second StopAttack coroutine while one is pending.
    /// </summary>
    bool isStop = false;
    public void Awake() {
        base.Awake();
        Owner = GetComponent<AgentHuman>();
    }

    protected override void Start() {
        base.Start();
        InitDelegate();
        AddPlayerAnimEvent();
    }

    /// <summary>
    /// All three attack states share OnUpdateAttack and OnEndAttack, so the combo logic sees every
    /// step of the chain.
    /// </summary>
    void InitDelegate() {
        SetStateUpdatedDelegate(BaseSM, AnimName.RunState, OnUpdateRun);
        SetStateUpdatedDelegate(BaseSM, AnimName.Attack0State, OnUpdateAttack);
        SetStateUpdatedDelegate(BaseSM, AnimName.Attack1State, OnUpdateAttack);
        SetStateUpdatedDelegate(BaseSM, AnimName.Attack2State, OnUpdateAttack);
        SetStateUpdatedDelegate(DefenseSM, AnimName.DefenseState, OnUpdateDefense);

        SetStateUpdatedDelegate(SlingSM, AnimName.SlingAimState, OnUpdateSlingAim);
        SetStateUpdatedDelegate(ObjSM, AnimName.ObjAimState, OnUpdateObjAim);

        SetStateExitedDelegate(BaseSM, AnimName.Attack0State, OnEndAttack);
        SetStateExitedDelegate(BaseSM, AnimName.Attack1State, OnEndAttack);
        SetStateExitedDelegate(BaseSM, AnimName.Attack2State, OnEndAttack);

        SetStateExitedDelegate(SlingSM, AnimName.SlingAimState, OnEndSlingAim);
        SetStateExitedDelegate(ObjSM, AnimName.ObjAimState, OnEndObjAim);
    }

    /// <summary>
    /// Unity delivers each event by function name to components on the animated object, so the
    /// AnimationEventsListener is added first to receive RunFoot and WalkFoot. Events sit at 1% and
    /// 51% of each clip's length: a 0.8 s run clip fires at 0.008 s and 0.408 s, giving two steps
    /// per loop.
    /// </summary>
    public void AddPlayerAnimEvent() {
        AnimationEventsListener eventsListener = animationTarget.gameObject.AddComponent<AnimationEventsListener>();
        eventsListener.IsPlayer = Owner.IsPlayer;

        AnimationClip clipRun = animationTarget.GetClip(AnimName.Run);
        AnimationClip clipFast = animationTarget.GetClip(AnimName.RunFast);
        AnimationEvent eventRunFirst = new AnimationEvent();
        AnimationEvent eventRunLast = new AnimationEvent();
        eventRunFirst.time = clipRun.length * (0.01f);
        eventRunFirst.functionName = "RunFoot";
        eventRunLast.time = clipRun.length * (0.51f);
        eventRunLast.functionName = "RunFoot";
        clipRun.AddEvent(eventRunFirst);
        clipRun.AddEvent(eventRunLast);

        // Fresh event objects are created for each clip rather than reusing the ones already added
        // to the run clip.
        eventRunFirst = new AnimationEvent();
        eventRunLast = new AnimationEvent();
        eventRunFirst.time = clipFast.length * (0.01f);
        eventRunFirst.functionName = "RunFoot";
        eventRunLast.time = clipFast.length * (0.51f);
        eventRunLast.functionName = "RunFoot";
        clipFast.AddEvent(eventRunFirst);
        clipFast.AddEvent(eventRunLast);

        eventRunFirst = new AnimationEvent();
        eventRunLast = new AnimationEvent();
        AnimationClip clipWalk = animationTarget.GetClip(AnimName.Walk);
        eventRunFirst.time = clipWalk.length * (0.01f);
        eventRunFirst.functionName = "WalkFoot";
        eventRunLast.time = clipWalk.length * (0.51f);
        eventRunLast.functionName = "WalkFoot";
        clipWalk.AddEvent(eventRunFirst);
        clipWalk.AddEvent(eventRunLast);
    }

    /// <summary>
    /// Holding boxingTime at 1 every frame keeps Update's boxing timeout from expiring while
    /// aiming.
    /// </summary>
    void OnUpdateObjAim(float delta) {
        boxingTime = 1f;
        walkDir = Owner.BlackBoard.Desires.WalkDir;
    }

    /// <summary>
    /// EndAim runs by name 1.5 seconds after the aim state exits.
    /// </summary>
    void OnEndObjAim() {
        Invoke("EndAim", 1.5f);
    }

    void OnUpdateSlingAim(float delta) {
        boxingTime = 1f;
        Owner.BlackBoard.IsSlingLine = true;
        walkDir = Owner.BlackBoard.Desires.WalkDir;
    }
    void OnEndSlingAim() {
        Owner.BlackBoard.IsSlingLine = false;
        Invoke("EndAim", 1.5f);
    }

    /// <summary>
    /// IsAttackAim is cleared only if the player has left the aim view. Both walkDir and the
    /// desired WalkDir are set to 0.5, so the next aim update cannot copy back the old direction.
    /// </summary>
    void EndAim() {
        if (!Owner.BlackBoard.IsAimView) {
            Owner.BlackBoard.IsAttackAim = false;
        }

        walkDir = 0.5f;
        Owner.BlackBoard.Desires.WalkDir = 0.5f;
    }

    /// <summary>
    /// Stops movement and marks the agent as boxing, then opens the aim machine that matches the
    /// weapon: Sling with 0.2, ThrowPlayer with 0.1. Other weapons open no machine.
    /// </summary>
    public void OnEnterAttackAim() {
        Owner.BlackBoard.IsAttackAim = true;
        Owner.BlackBoard.Speed = 0f;
        speed = 0f;
        isBoxing = true;

        if(Owner.WeaponsComponent.CurrentWeapon == E_WeaponType.Sling) {
            Start_UseSlingSM(0.2f);
        }
        if(Owner.WeaponsComponent.CurrentWeapon == E_WeaponType.ThrowPlayer) {
            Start_UseObjSM(0.1f);
        }
    }
    /// <summary>
    /// boxingTime of 1 keeps the boxing state alive for one more second after the aim machines are
    /// stopped.
    /// </summary>
    public void OnStopAttackAim() {
        isBoxing = true;
        boxingTime = 1f;
        if(Is_UseSlingSM_Active()) {
            Stop_UseSlingSM(0.2f);
        }
        if(Is_UseObjSM_Active()) {
            Stop_UseObjSM(0.2f);
        }
    }

    /// <summary>
    /// ThrowPlayer also calls DelayThrow on the current weapon, cast as WeaponThrowPlayer; ThrowAI
    /// fires the same triggers without it. Other weapons do nothing.
    /// </summary>
    public void OnAttackShot() {
        if(Owner.WeaponsComponent.CurrentWeapon == E_WeaponType.Sling) {
            Trigger_SlingShot();
        } else if(Owner.WeaponsComponent.CurrentWeapon == E_WeaponType.ThrowPlayer) {
            Trigger_ObjShot();
            Trigger_Throw();
            (Owner.WeaponsComponent.GetCurrentWeapon() as WeaponThrowPlayer).DelayThrow();
        } else if(Owner.WeaponsComponent.CurrentWeapon == E_WeaponType.ThrowAI) {
            Trigger_ObjShot();
            Trigger_Throw();
        }
    }

    public void OnUpdateDefense(float delta) {
        boxingTime = 1f;
    }

    /// <summary>
    /// The timeout is 1.5 s for the player and 6 s for AI. The current boxing step (0, 1 or 2) goes
    /// to HandleBoxing, and with the Boxing weapon step 2 plays the heavy sound while every other
    /// step plays the light one. animTime restarts at 0 for the next combo window.
    /// </summary>
    void OnEnterBoxing() {
        if(Owner.IsPlayer) {
            boxingTime = 1.5f;
        } else {
            boxingTime = 6f;
        }

        Owner.BlackBoard.Speed = 0f;
        speed = 0f;
        isBoxing = true;
        animTime = 0f;
        Owner.WeaponsComponent.HandleBoxing(boxing);

        if(Owner.WeaponsComponent.CurrentWeapon == E_WeaponType.Boxing) {
            if(boxing == 2f) {
                AudioManager.Instance.PlaySound(SoundIds.Attack_heavyBox);
            } else {
                AudioManager.Instance.PlaySound(SoundIds.Attack_lightBox);
            }
        }
    }

    /// <summary>
    /// Clears the combo, and animTime of 10 lets the next TriggerBoxing start a fresh attack.
    /// </summary>
    void OnExitBoxing() {
        isBoxing = false;
        combNum = 0;
        boxing = 0f;
        animTime = 10f;
    }

    public void StartBoxingMove() {
        boxingTime = 1f;
        isBoxing = true;
        speed = 0.2f;
        Trigger_BoxingWalk();
    }

    public void StartAim() {
        Start_UseObjSM(0.2f);
        StartBoxingMove();
    }

    /// <summary>
    /// Makes the current weapon busy for 0.8 and halts both the animation speed and the nav agent,
    /// if one exists, before the injury trigger.
    /// </summary>
    public void TriggerInjury() {
        Owner.WeaponsComponent.GetCurrentWeapon().SetBusy(0.8f);
        speed = 0f;
        if(Owner.NavMeshAgent != null) {
            Owner.NavMeshAgent.speed = 0f;
        }
        Trigger_Injury();
    }

    /// <summary>
    /// Starts a 3-second rest that Update counts down before clearing BlackBoard.IsRest.
    /// </summary>
    public void TriggerRest() {
        speed = 0f;
        if(Owner.NavMeshAgent != null) {
            Owner.NavMeshAgent.speed = 0f;
        }
        Owner.BlackBoard.IsRest = true;
        restTime = 3f;
        isRest = true;
        Trigger_Rest();
    }

    /// <summary>
    /// After Thump, OnEnterBoxing runs with whatever boxing value is current and resets animTime to
    /// 0.
    /// </summary>
    public void TriggerDisrupt() {
        animTime = 0f;
        Owner.BlackBoard.Speed = 0f;
        speed = 0f;
        isBoxing = true;
        Trigger_Thump();
        OnEnterBoxing();
    }

    /// <summary>
    /// With Normal boxing, a press during Attack0 queues step 1, a press during Attack1 queues step
    /// 2 (only if UseSM is inactive), and a press during Attack2 ends the chain. Otherwise a new
    /// attack starts only once animTime exceeds 0.5. With Disrupt, the same 0.5 gate applies and
    /// then a 1-second disrupt window opens.
    /// </summary>
    public void TriggerBoxing() {
        if(Owner.BlackBoard.Desires.BoxingType == E_BoxingType.Normal) {
            if(Get_BaseSM_CurrentState() == AnimName.Attack0State) {
                combNum = 1;
            } else if(Get_BaseSM_CurrentState() == AnimName.Attack1State) {
                if(!IsStateMachineActive(UseSM)) {
                    combNum = 2;
                } else {
                    combNum = 0;
                }
            } else if(Get_BaseSM_CurrentState() == AnimName.Attack2State) {
                combNum = 0;
            } else if(animTime > 0.5f) {
                combNum = 0;
                Trigger_Attack();
                OnEnterBoxing();
            }
        } else if(Owner.BlackBoard.Desires.BoxingType == E_BoxingType.Disrupt) {
            if(animTime > 0.5f) {
                isDisrupt = true;
                disruptTime = 1f;
                TriggerDisrupt();
            }
        }
    }

    public void HideDodgeUI() {
        UIPlaying.Instance.HideDodge();
    }

    /// <summary>
    /// While talking, a positive boxingTime is forced to -1 and all timers are skipped; on the
    /// first frame after the talk, an active boxing state therefore exits at once.
    /// </summary>
    private void Update() {
        base.Update();

        if(Owner.BlackBoard.IsTalk) {
            if(boxingTime > 0f) {
                boxingTime = -1f;
            }
            return;
        }

        if(isBoxing) {
            boxingTime -= Time.deltaTime;
        }

        if(isBoxing) {
            // Reads the player's weapon rather than the owner's, so an AI's boxing can also show
            // the dodge UI.
            if(Player.Instance.Owner.WeaponsComponent.CurrentWeapon == E_WeaponType.Boxing) {
                UIPlaying.Instance.ShowDodge();
            }
            // OnExitBoxing clears isBoxing, so this expiry branch runs only once per boxing state.
            if(boxingTime < 0) {
                Invoke("HideDodgeUI", 5f);
                OnExitBoxing();
            }
        }

        // Applies only to the player holding a sling or throw weapon. Aiming in either form resets
        // the counter.
        if(Owner.IsPlayer) {
            if(Player.Instance.Owner.WeaponsComponent.CurrentWeapon == E_WeaponType.Sling || Player.Instance.Owner.WeaponsComponent.CurrentWeapon == E_WeaponType.ThrowPlayer) {
                if(!Player.Instance.Owner.BlackBoard.IsAimView && !Owner.BlackBoard.IsAttackAim) {
                    checkViewTime += Time.deltaTime;
                    if(checkViewTime > 1) {
                        checkViewTime = 0;
                        if(Is_UseSlingSM_Active()) {
                            Stop_UseSlingSM(0.2f);
                        }
                        if(Is_UseObjSM_Active()) {
                            Stop_UseObjSM(0.2f);
                        }
                    }
                } else {
                    checkViewTime = 0;
                }
            }
        }

        if(isRest) {
            restTime -= Time.deltaTime;
            if(restTime < 0) {
                Owner.BlackBoard.IsRest = false;
                isRest = false;
            }
        }

        if(isDisrupt) {
            disruptTime -= Time.deltaTime;
            if(disruptTime < 0) {
                isDisrupt = false;
                Owner.BlackBoard.Desires.BoxingType = E_BoxingType.Normal;
            }
        }
    }

    void OnUpdateRun(float delta) {
        runDir = Owner.BlackBoard.Desires.RunDir;
    }

    /// <summary>
    /// The combo windows are the first 1 s of Attack0 for step 1 and the first 0.7 s of Attack1 for
    /// step 2. Outside them, boxing drops to 0.
    /// </summary>
    void OnUpdateAttack(float delta) {
        animTime += Time.deltaTime;
        Owner.BlackBoard.IsPlayAttackAnim = true;
        if(Get_BaseSM_CurrentState() == AnimName.Attack0State && combNum == 1) {
            if(animTime > 0 && animTime < 1f) {
                boxing = 1;
                OnEnterBoxing();
            }
        } else if(Get_BaseSM_CurrentState() == AnimName.Attack1State && combNum == 2) {
            if(animTime > 0f && animTime < 0.7f) {
                boxing = 2f;
                OnEnterBoxing();
            }
        } else {
            boxing = 0f;
        }
    }
    /// <summary>
    /// animTime returns to 10 only when no combo hit is active, so a chained hit keeps its running
    /// timer.
    /// </summary>
    void OnEndAttack() {
        Owner.BlackBoard.IsPlayAttackAnim = false;
        if(boxing == 0) {
            animTime = 10f;
        }
    }

    #region Attack

    /// <summary>
    /// Boxing and Bat use the melee combo, while Sling, ThrowPlayer and ThrowAI go through
    /// StartShotAttack. Any other weapon is ignored.
    /// </summary>
    public void TriggerAttack() {
        switch(Owner.WeaponsComponent.CurrentWeapon) {
            case E_WeaponType.Boxing:
            case E_WeaponType.Bat:
                TriggerBoxing();
                break;
            case E_WeaponType.Sling:
                StartShotAttack();
                break;
            case E_WeaponType.ThrowPlayer:
                StartShotAttack();
                break;
            case E_WeaponType.ThrowAI:
                StartShotAttack();
                break;
        }
    }

    public void StopAimAttack() {
        if(!isStop) {
            StartCoroutine(StopAttack());
        }
    }

    /// <summary>
    /// The 0.5-second wait can be cancelled by StartShotAttack's StopAllCoroutines, which is why
    /// that method also resets isStop.
    /// </summary>
    IEnumerator StopAttack() {
        isStop = true;
        yield return new WaitForSeconds(0.5f);
        OnStopAttackAim();
        isStop = false;
    }

    public void StartAimAttack() {
        aimTime = Time.timeSinceLevelLoad + 0.3f;
        OnEnterAttackAim();
    }

    IEnumerator ShotAttack() {
        yield return new WaitForSeconds(0.3f);
        OnAttackShot();
    }

    /// <summary>
    /// Cancels any pending StopAttack or ShotAttack first. Inside the aim window, or when the
    /// weapon's aim machine has to be started, the shot waits 0.3 s; otherwise it fires at once.
    /// For example, StartAimAttack at t=10 sets aimTime to 10.3, so a shot requested at 10.1 fires
    /// at about 10.4.
    /// </summary>
    public void StartShotAttack() {
        base.StopAllCoroutines();
        isStop = false;
        if(aimTime > Time.timeSinceLevelLoad) {
            StartCoroutine(ShotAttack());
        } else if(Owner.WeaponsComponent.CurrentWeapon == E_WeaponType.Sling && !Is_UseSlingSM_Active()) {
            Start_UseSlingSM(0.2f);
            StartCoroutine(ShotAttack());
        } else if(Owner.WeaponsComponent.CurrentWeapon == E_WeaponType.ThrowPlayer && !Is_UseObjSM_Active()) {
            Start_UseObjSM(0.2f);
            StartCoroutine(ShotAttack());
        } else if(Owner.WeaponsComponent.CurrentWeapon == E_WeaponType.ThrowAI && !Is_UseObjSM_Active()) {
            Start_UseObjSM(0.2f);
            StartCoroutine(ShotAttack());
        } else {
            OnAttackShot();
        }
    }
    #endregion

    /// <summary>
    /// Maps BlackBoard.Speed to animation speed: above 5 gives 1.5, above 2 gives 0.9 (Speed/4 &gt;
    /// 0.5), above 0.4 gives 0.2, and anything else gives 0. For example, Speed 3 gives 3/4 = 0.75,
    /// so speed is 0.9.
    /// </summary>
    public void SetSpeed() {
        if(Owner.BlackBoard.Speed > 5) {
            if(speed != 1.5f) {
                speed = 1.5f;
            }
        } else if(Owner.BlackBoard.Speed / 4 > 0.5f) {
            if(speed != 0.9f) {
                speed = 0.9f;
            }
        } else if(Owner.BlackBoard.Speed / 4 > 0.1f) {
            if(speed != 0.2f) {
                speed = 0.2f;
            }
        } else {
            if(speed != 0f) {
                speed = 0f;
            }
        }
    }

    /// <summary>
    /// Acts only when speed is 0: an expired boxing timer forces Idle, otherwise AttackIdle. Each
    /// state is forced only if it is not already current, so it is not restarted on every call.
    /// </summary>
    public void SetIdleSpeed() {
        if(speed == 0) {
            if(boxingTime < 0) {
                if(Get_BaseSM_CurrentState() != AnimName.IdleState) {
                    Force_BaseSM_IdleState(0.2f);
                }
            } else {
                if(Get_BaseSM_CurrentState() != AnimName.AttackIdle) {
                    Force_BaseSM_AttackIdleState(0.2f);
                }
            }
        }
    }
    #endregion
}
