/*
 * Turns touch input into requests on the local player's agent and handles its health, aiming,
 * pickups and collisions. Awake registers the component as Player.Instance, gives the agent a
 * recon helper and creates a hidden occlusion object. Start registers sensors, planner actions and
 * goals, binds each Controls delegate to a handler here and clamps stored health. Each frame,
 * Update copies Controls into the blackboard's Desires unless an attack animation is playing, runs
 * the hat heal timer and hides the occlusion object when its timer runs out. Most handlers only
 * set Desires flags or world-state properties, leaving the agent's planner and action queue to
 * carry them out, and health is kept both on the blackboard and in the saved player data.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(AnimComponent))]
[RequireComponent(typeof(CameraBehaviour))]
[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(SageLibrary_GameController))]

[RequireComponent(typeof(ComponentBody))]
[RequireComponent(typeof(AgentHuman))]
[RequireComponent(typeof(ComponentWeaponsPlayer))]
public class ComponentPlayer : MonoBehaviour
{

    // Public Properties
    public AgentHuman Owner { get; private set; }
    /// <summary>
    /// Start binds the input delegates, and Update must call Controls.Update before it reads Move
    /// and View.
    /// </summary>
    public PlayerControlStates Controls = new PlayerControlStates();
    /// <summary>
    /// Picks what ActionCheck does: Start enters the current mode, Game enters the game through the
    /// 5-second throttle, and any other value does nothing.
    /// </summary>
    public E_CheckType CheckType;
    /// <summary>
    /// Seconds gathered since the last hat heal; UpdateHat sets it back to 0 once it passes 5.
    /// </summary>
    private float hatTime;
    private int hatRecover;

    /// <summary>
    /// Time (timeSinceLevelLoad) before which ActionGame ignores calls; it starts at 0, so the
    /// first call after the level begins goes through.
    /// </summary>
    private float GameTime;
    //--------------------------------------------------
    // Awake(), do inits
    //--------------------------------------------------
    private bool IsFirstTutorialAttack;
    /// <summary>
    /// ActionAttackAim ignores calls before this time, and ActionAttackShot delays the shot until
    /// it.
    /// </summary>
    private float aimTime;
    /// <summary>
    /// Time of the last speed tap that raised MaxRunSpeed.
    /// </summary>
    public float tapSpeedTime;

    /// <summary>
    /// Cap from AppManager.GetRunSpeed, read again on every ActionSpeed call.
    /// </summary>
    private float MaxSpeed;
    /// <summary>
    /// Cooldown for bump hits; OnControllerColliderHit moves it 5 seconds ahead after each hit it
    /// sends.
    /// </summary>
    private float hitTime;
    

    protected virtual void Awake()
    {
        // SetUnActive later reaches the agent through this static instance.
        Player.Instance = this;

        // Get useful components
        Owner = GetComponent<AgentHuman>();

        // Init Controls
        Controls.Start();

        // add Recon 
        Owner.BlackBoard.AiRecon = new AiRecon(Owner, 8, 30);
        // Marks the agent as the player so shared agent code can tell it apart from AI agents.
        Owner.BlackBoard.IsPlayer = true;
        
        // The prefab is created with no parent, so localPosition and localRotation here are world
        // values; it stays inactive until a wall hit turns it on.
        GameObject occlusionRes = Resources.Load("Object/Occlusion") as GameObject;
        occlusion = Instantiate(occlusionRes) as GameObject;
        occlusion.transform.localPosition = Vector3.zero;
        occlusion.transform.localRotation = Quaternion.Euler(0,-90,0);
        occlusion.SetActiveRecursively(false);
    }

    /// <summary>
    /// Integer Random.Range leaves out the upper bound, so index is 0 to 7; Positions must hold at
    /// least eight entries.
    /// </summary>
    public Vector3 GetRdPosition()
    {
        int index = UnityEngine.Random.Range(0,8);
        return Owner.BlackBoard.AiRecon.Positions[index].Position;
    }


    protected virtual void OnDestroy()
    {
        Destroy(gameObject);
    }


    //--------------------------------------------------
    // Start(), use or set shared pointers
    //--------------------------------------------------

    protected virtual void Start()
    {
        // All sensors, actions and goals are added before InitializeGOAP is called below.
        Owner.SensorsComponent.AddSensor(E_SensorType.EyesPlayer,true);
        Owner.SensorsComponent.AddSensor(E_SensorType.GenPos, true);
        Owner.AddGOAPAction(E_GOAPAction.Move);
        Owner.AddGOAPAction(E_GOAPAction.Jump);
        Owner.AddGOAPAction(E_GOAPAction.WeaponChange);
        Owner.AddGOAPAction(E_GOAPAction.DodgePlayer);
        Owner.AddGOAPAction(E_GOAPAction.Kiss);

        Owner.AddGOAPGoal(E_GOAPGoals.Jump);
        Owner.AddGOAPGoal(E_GOAPGoals.Move);
        Owner.AddGOAPGoal(E_GOAPGoals.WeaponChange);
        Owner.AddGOAPGoal(E_GOAPGoals.DodgePlayer);
        Owner.AddGOAPGoal(E_GOAPGoals.Kiss);

        Owner.InitializeGOAP();//初始化goap
        //----------------------
        // View Action
        //----------------------
        Controls.BoxingDelegate = ActionBoxing;
        // Each Controls delegate goes to one handler in this class; the weapon-change handler
        // keeps its spelling, AcitonChangeWeapon.
        Controls.DisruptDelegate = ActionDisrupt;
        Controls.DodgeDelegate = ActionDodge;
        Controls.JumpDelegate = ActionJump;
        Controls.ChangeViewDelegate = ChangeView;
        Controls.PickDelegate = ActionPick;
        Controls.PortalDelegate = ActionPortal;
        Controls.UseBoxingDelegate = ActionUseBoxing;
        Controls.UseSlingDelegate = ActionUseSling;
        Controls.UseBatDelegate = ActionUseBat;
        Controls.WeaponChangeDelegate = AcitonChangeWeapon;
        Controls.SpeedDelegate = ActionSpeed;
        Controls.DropDelegate = ActionDrop;
        Controls.CheckDelegate = ActionCheck;
        Controls.DrinkDelegate = ActionDrink;

        // Stored health below 10 is raised to 10 before it is copied to the blackboard, so the
        // player never starts a scene under 10; for example 3 becomes 10. This change is not saved
        // here.
        if (AppManager.Instance.StoreManager.playerBaseData.Heath < 10)
        {
            AppManager.Instance.StoreManager.playerBaseData.Heath = 10;
        }
        Owner.BlackBoard.Health = AppManager.Instance.StoreManager.playerBaseData.Heath;
    }

    //--------------------------------------------------
    // Activate()
    //--------------------------------------------------
    protected virtual void Activate()
    {
      
    }

    //--------------------------------------------------
    // Deactivate()
    //--------------------------------------------------
    protected virtual void Deactivate()
    {
       
    }

    //--------------------------------------------------
    // HandleAction()
    //--------------------------------------------------
    public virtual void HandleAction(AgentAction a)
    {
       
    }

    //--------------------------------------------------
    // Update()
    //--------------------------------------------------
    protected virtual void Update()
    {
        // While an attack animation plays, the character stops moving; Controls.Update and the
        // ZeroInput calls are both skipped, so input gathered during the attack is still there
        // when this branch ends.
        if (Owner.BlackBoard.IsPlayAttackAnim)
        {
            Owner.BlackBoard.Desires.MoveDirection = Vector3.zero;
        }
        else
        {
            // Update Input
            Controls.Update();

            // View
            Vector3 euler = new Vector3(Controls.View.PitchAdd, Controls.View.YawAdd);

            // Pitch goes into x and yaw into y, and both are added to the desired rotation each
            // frame.
            Owner.BlackBoard.Desires.Rotation.eulerAngles += euler;

            if (Controls.Move.Enabled &&  Controls.Move.Direction != Vector3.zero)
            {
                // Lerp with t = deltaTime * 10 eases the direction: at 60 fps t is about 0.17, so
                // about a sixth of the gap closes each frame. Vector3.Lerp clamps t, so a frame
                // longer than 0.1 s jumps straight to the input.
                Owner.BlackBoard.Desires.MoveDirection = Vector3.Lerp(Owner.BlackBoard.Desires.MoveDirection,
                                                                      Controls.Move.Direction,
                                                                      Time.deltaTime * 10);

                // Stick force is capped at 1 (1.4 becomes 1), with no lower clamp.
                Owner.BlackBoard.Desires.MoveSpeedModifier = Controls.Move.Force;
                if (Owner.BlackBoard.Desires.MoveSpeedModifier > 1)
                {
                    Owner.BlackBoard.Desires.MoveSpeedModifier = 1;
                }
                // AtTargetPos is false while there is stick input and true when there is none, so
                // the planner's world state matches whether the player is asking to move.
                Owner.WorldState.SetWSProperty(E_PropKey.AtTargetPos, false);
            }
            else
            {
                Owner.BlackBoard.Desires.MoveDirection = Vector3.zero;
                Owner.BlackBoard.Desires.MoveSpeedModifier = 0;
                Owner.WorldState.SetWSProperty(E_PropKey.AtTargetPos, true);
            }
            // Inputs are cleared once they have been used so deltas do not pile up across frames;
            // the view drag delta is cleared the same way, so each drag counts once.
            Controls.Move.ZeroInput();
            Controls.View.ZeroInput();
            MyViewCtl.dragDeta = Vector2.zero;
        }

        // Runs every frame, attack animation or not.
        UpdateHat();


        // wallTime is set to 1.0 on a wall hit and counts down here; when it reaches zero the
        // occlusion object is hidden, and it stays at zero or below until the next hit.
        if (wallTime > 0)
        {
            wallTime -= Time.deltaTime;
            if (wallTime <= 0)
            {
                occlusion.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Every time more than 5 seconds have gathered, health rises by the current hat value and is
    /// clamped to RealMaxHealth; for example 95 + 10 with a max of 100 gives 100. The timer uses
    /// scaled deltaTime, so it slows when timeScale is lowered.
    /// </summary>
    private void UpdateHat()
    {
        hatTime += Time.deltaTime;
        if (hatTime > 5)
        {
            hatRecover = AppManager.Instance.GetHatRecover();
            hatTime = 0;

            Owner.BlackBoard.Health += hatRecover;
            if (Owner.BlackBoard.Health > Owner.BlackBoard.RealMaxHealth)
            {
                Owner.BlackBoard.Health = Owner.BlackBoard.RealMaxHealth;
            }
        }
    }


    /// <summary>
    /// Callback passed to EnterGame: in Move mode it creates the game objects, otherwise it enters
    /// game mode 0; the top menu is refreshed in both cases.
    /// </summary>
    private void ActionGameCallBack()
    {
        if(AppManager.Instance.ModeManager.ModeType == E_GameMode.Move)
        {
            GameManager.Instance.GameComponentCreateObj.CreateGame();
        }
        else
        {
            GameMode mode = GameManager.Instance.GetGameMode(E_GameMode.Game,0);
            GameManager.Instance.BlackBoard.GameModeEnter(mode);
        }
        ShellManager.Instance.TopMenu.Refresh();
    }

    public void ActionGame()
    {
        // Allows at most one EnterGame call every 5 seconds of level time.
        if (GameTime < Time.timeSinceLevelLoad)
        {
            GameTime = Time.timeSinceLevelLoad + 5;
            AppManager.Instance.EnterGame(ActionGameCallBack);
        }
    }
    //------------------------------------
    // 场景传送
    //------------------------------------
    public void ActionPortal()
    {
        // Plays the door sound, then loads the "loading" scene and shows the loading screen.
        AudioManager.Instance.PlaySound(SoundIds.Door);
        Application.LoadLevel("loading");
        ShellManager.Instance.ShowLoading();

    }
    //------------------------------------
    // 特殊攻击 
    //------------------------------------
    public void ActionBoxing()
    {
        // On the first boxing press during the first tutorial, while hand[2] is set, guide step 10
        // is marked and logged once. GuideFlag stops repeats across the app and
        // IsFirstTutorialAttack stops repeats for this component.
        if (AppManager.Instance.IsFirstTutorial && ShellManager.Instance.TutorialMenu.hand[2] && !IsFirstTutorialAttack)
        {
            IsFirstTutorialAttack = true;

            int guideStep = 10;
            if (AppManager.Instance.GuideFlag[guideStep] == false)
            {
                AppManager.Instance.GuideFlag[guideStep] = true;
                Platform.FlurryLogEventMap(FlurryTitle.Guide, FlurryEvent.Newbie, FlurryEvent.GuideArry[guideStep]);
            }
        }


        // No attack is requested while dodging, but the tutorial bookkeeping above still runs.
        if (Owner.BlackBoard.IsDodoge)
        {
            return;
        }
        // Only requests the attack through Desires; the type tells a normal punch from a disrupt.
        Owner.BlackBoard.Desires.BoxingType = E_BoxingType.Normal;
        Owner.BlackBoard.Desires.WeaponTriggerOn = true;
   
    }

    //------------------------------------
    // 闪避
    //------------------------------------

    public void ActionDodge()
    {
        // Requests a dodge with no ground check, unlike jump and the weapon switches.
        Owner.BlackBoard.Desires.DodgeOn = true;
       
    }

    //------------------------------------
    // 晕眩
    //------------------------------------
    public void ActionDisrupt()
    {
        if (Owner.BlackBoard.IsDodoge)
        {
            return;
        }
        // Same as ActionBoxing but with the Disrupt type, and without the tutorial step.
        Owner.BlackBoard.Desires.BoxingType = E_BoxingType.Disrupt;
        Owner.BlackBoard.Desires.WeaponTriggerOn = true;
      
    }

    //------------------------------------
    // 拾取道具
    //------------------------------------

    public void ActionPick()
    {
        // Pickup needs the player on the ground with nothing already held.
        if (!Owner.CharacterController.isGrounded)
        {
            return;
        }

        if (Owner.BlackBoard.Desires.InteractionObject != null)
        { //手上有物体了
            return;
        }
        CreateUseObject();
    }

    public void CreateUseObject()
    {
        // Without a Mission, the interaction object is cleared; otherwise the nearest object to
        // the player's position is looked up with 2 as the second argument.
        if (Mission.Instance != null)
        {
            Owner.BlackBoard.Desires.InteractionObject = Mission.Instance.GetNearestInteractionObject(Owner.Position, 2);
        }
        else
        {
            Owner.BlackBoard.Desires.InteractionObject = null;
        }

        // Only a found object switches the weapon to ThrowPlayer and raises the WeaponChange world
        // property for the planner.
        if (Owner.BlackBoard.Desires.InteractionObject != null)
        {
            Owner.BlackBoard.Desires.WeaponType = E_WeaponType.ThrowPlayer;
            Owner.WorldState.SetWSProperty(E_PropKey.WeaponChange, true);
        }

        return;
    }

    //------------------------------------
    // 跳跃
    //------------------------------------
    public void ActionJump()
    {
        // Jump is only requested on the ground, through the Jump world property that the planner
        // acts on.
        if (!Owner.CharacterController.isGrounded)
        {
            return;
        }

        Owner.WorldState.SetWSProperty(E_PropKey.Jump, true);

        return;
    }

    //------------------------------------
    // windicon bat
    //------------------------------------
    public void ActionUseBat()
    {
        // Weapon switches by button need the player on the ground.
        if (!Owner.CharacterController.isGrounded)
        {
            return;
        }
        Owner.UseBat();
    }

    //------------------------------------
    // 弹弓瞄准
    //------------------------------------

    public void ActionAttackAim()
    {
        // Gives aiming a short lock: 0.2 s in aim view and 0.3 s outside it. For example, aiming
        // at t=10 in aim view sets aimTime to 10.2, and calls before that are ignored.
        if (aimTime > Time.timeSinceLevelLoad)
        {
            return;
        }

        if (Owner.BlackBoard.IsAimView)
        {
            aimTime = Time.timeSinceLevelLoad + 0.2f;
        }
        else
        {
            aimTime = Time.timeSinceLevelLoad + 0.3f;            
        }

        AudioManager.Instance.PlaySound(SoundIds.Attack_slingshotPrepare);

        Owner.BlackBoard.Desires.WeaponTriggerOn = true;
        return;
    }

    //------------------------------------
    // 弹弓释放
    //------------------------------------
    public void ActionAttackShot()
    {
        // If the aim lock is still running, the shot is delayed by what is left of it. For
        // example, aiming at 10.0 outside aim view gives aimTime 10.3, so a release at 10.1 fires
        // AttackShot 0.2 s later. Invoke finds the method by its name string.
        if (aimTime > Time.timeSinceLevelLoad)
        {
            Invoke("AttackShot", aimTime - Time.timeSinceLevelLoad);
        }
        else
        {
            AttackShot();
        }
        return;
    }

    private void AttackShot()
    {
         // Releases the trigger. In aim view a new aim is scheduled 0.6 s later, so the sling
         // draws again on its own.
         Owner.BlackBoard.Desires.WeaponTriggerOn = false;
         Owner.BlackBoard.Desires.WeaponTriggerUp = true;
         if (Owner.BlackBoard.IsAimView)
         {
             Invoke("StartAimView", 0.6f);
         }
    }

    //------------------------------------
    // 弹弓取消
    //------------------------------------

    public void ActionStopAim()
    {
        // Stops the current attack on the agent; AimViewLeave relies on this.
        Owner.StopAttack();
        return;

    }

    //------------------------------------
    // 弹弓武器
    //------------------------------------
    public void ActionUseSling()
    {
        if (!Owner.CharacterController.isGrounded)
        {
            return;
        }
        Owner.UseSling();
    }

    //------------------------------------
    // 拳击武器
    //------------------------------------
    public void ActionUseBoxing()
    {
        if (!Owner.CharacterController.isGrounded)
        {
            return;
        }
        Owner.UseBoxing();
    }


    //------------------------------------
    // 切换攻击的角度
    //------------------------------------
    public void ChangeView()
    {
        // Toggles aim view. Entering it sets the flag, shows the sling aim UI, queues AimViewEnter
        // and schedules StartAimView 0.1 s later.
        if (!Owner.BlackBoard.IsAimView)
        {
            Owner.BlackBoard.IsAimView = true;
            MonoInstance<UIPlaying>.Instance.slingAim.SetActiveRecursively(true);

            AgentAction action = AgentActionFactory.Create(AgentActionFactory.E_Type.AimViewEnter);
            Owner.BlackBoard.ActionAdd(action);
            Invoke("StartAimView", 0.1f);
        }
        else
        {
            AimViewLeave();
        }
    }

    /// <summary>
    /// Clears IsAimView before any pending StartAimView runs, so that scheduled aim does nothing;
    /// it then stops the attack and queues AimViewLeave.
    /// </summary>
    public void AimViewLeave()
    {
        MonoInstance<UIPlaying>.Instance.slingAim.SetActiveRecursively(false);
        Owner.BlackBoard.IsAimView = false;
        Owner.BlackBoard.IsAttackAim = false;
        ActionStopAim();

        AgentAction action = AgentActionFactory.Create(AgentActionFactory.E_Type.AimViewLeave);
        Owner.BlackBoard.ActionAdd(action);
    }

    private void StartAimView()
    {
        // Checked again because StartAimView runs from Invoke after a delay, and aim view may have
        // been left by then.
        if (Owner.BlackBoard.IsAimView)
        {
            ActionAttackAim();
        }
    }

    // after drink callBack
    public void AfterDrinkQuery()
    {
        // Dialog callback that fills both saved and live health to RealMaxHealth and saves; the
        // int cast drops any fraction of the max.
        AppManager.Instance.StoreManager.playerBaseData.Heath = (int)Owner.BlackBoard.RealMaxHealth;
        Owner.BlackBoard.Health = Owner.BlackBoard.RealMaxHealth;
        AppManager.Instance.StoreManager.Save();
    }

    //------------------------------------
    // strength
    //------------------------------------
    public void ActionDrink()
    {
        // Dead players cannot drink. DrinkNum chooses which VMNum counter is spent, so it must be
        // a valid index into VMNum.
        if (!Owner.IsAlive)
        {
            return;
        }
        int drink = AppManager.Instance.StoreManager.gameData.DrinkNum;
        
        // The tutorial hand is hidden on every call that gets past the alive check, even if no
        // drink is used.
        ShellManager.Instance.TutorialMenu.hand[7].SetActiveRecursively(false);
        // Above 95% health a toast is shown and nothing is spent.
        if (Owner.HealthPercent > 0.95f)
        {
            Platform.ToastShort("Your hp is full.");
            return;
        }
        // With stock, one is spent. With none left, a query dialog opens, and AfterDrinkQuery
        // refills health if it is confirmed.
        if (AppManager.Instance.StoreManager.gameData.VMNum[drink] > 0)
        {
            AppManager.Instance.StoreManager.gameData.VMNum[drink] --;
            if (drink == 0)
            {
                // Drink 0 heals half the max and is clamped; for example, max 100 and stored 70
                // gives 70 + 50 = 120, clamped to 100. Any other drink index fills to the max.
                AppManager.Instance.StoreManager.playerBaseData.Heath += (int)(Owner.BlackBoard.RealMaxHealth/2);
                if (AppManager.Instance.StoreManager.playerBaseData.Heath > Owner.BlackBoard.RealMaxHealth)
                {
                    AppManager.Instance.StoreManager.playerBaseData.Heath = (int)Owner.BlackBoard.RealMaxHealth;
                }
                // The blackboard is set from the saved value so the two match.
                Owner.BlackBoard.Health = AppManager.Instance.StoreManager.playerBaseData.Heath;
            }
            else
            {
                AppManager.Instance.StoreManager.playerBaseData.Heath = (int)Owner.BlackBoard.RealMaxHealth;
                Owner.BlackBoard.Health = Owner.BlackBoard.RealMaxHealth;
            }

            // The UI count is refreshed and the store saved only when a drink was used.
            MonoInstance<UIPlaying>.Instance.SetDrinkNum();
            AppManager.Instance.StoreManager.Save();
        }
        else
        {
            ShellManager.Instance.ShowDialogQuery(E_QuertyType.Drink,AfterDrinkQuery);
        }
    }

    //------------------------------------
    // speed
    //------------------------------------

    public void ActionSpeed()
    {


        // Any speed tap puts timeScale back to 1 and hides tutorial hand[6].
        if (Time.timeScale != 1 || ShellManager.Instance.TutorialMenu.hand[6].active)
        {
            Time.timeScale = 1;
            ShellManager.Instance.TutorialMenu.hand[6].SetActiveRecursively(false);
        }
        // While RunStrength is above zero, each tap raises MaxRunSpeed by 1 up to the GetRunSpeed
        // cap; for example, a cap of 7.5 and a speed of 7 gives 8, then 7.5. Nothing in this class
        // lowers it again.
        if (Owner.BlackBoard.RunStrength > 0)
        {
            MaxSpeed = AppManager.Instance.GetRunSpeed();
            if (Owner.BlackBoard.BaseSetup.MaxRunSpeed < MaxSpeed)
            {
                Owner.BlackBoard.BaseSetup.MaxRunSpeed++;
                tapSpeedTime = Time.timeSinceLevelLoad; //三次单击事件
                if (Owner.BlackBoard.BaseSetup.MaxRunSpeed > MaxSpeed)
                {
                    Owner.BlackBoard.BaseSetup.MaxRunSpeed = MaxSpeed;
                }
            }
        }

    }
    

    //------------------------------------
    // 武器切换
    //------------------------------------
    public void AcitonChangeWeapon()
    {
        // Aim view is left and any held object is released before the next weapon is chosen.
        // NextWeapon values other than Boxing, Sling or Bat change nothing.
        if (Owner.BlackBoard.IsAimView)
        {
            AimViewLeave();
        }
        if (Owner.WeaponsComponent.CurrentWeapon == E_WeaponType.ThrowPlayer)
        {
            Owner.UseObjLeave();
        }
        // The target weapon is read from the playing UI's NextWeapon, not from Controls.
        if (MonoInstance<UIPlaying>.Instance.NextWeapon == E_WeaponType.Boxing)
        {
            Owner.UseBoxing();
        }
        else if (MonoInstance<UIPlaying>.Instance.NextWeapon == E_WeaponType.Sling)
        {
            Owner.UseSling();
        }
        else if (MonoInstance<UIPlaying>.Instance.NextWeapon == E_WeaponType.Bat)
        {
            Owner.UseBat();
        }
    }

    public void ActionDrop()
    {
        // Releases any held object, logs the current weapon, then always switches to boxing.
        Owner.UseObjLeave();
        print(Owner.WeaponsComponent.CurrentWeapon);
        Owner.UseBoxing();
    }

    //--------------------------------
    // Action: 招呼
    //--------------------------------
    public void ActionGreet()
    {
        // Greet is queued on the player even with no target; a melee target, if there is one, is
        // also told about it.
        AgentAction action = AgentActionFactory.Create(AgentActionFactory.E_Type.Greet);
        Owner.BlackBoard.ActionAdd(action);

        if (Owner.BlackBoard.Desires.MeleeTarget != null)
        {
            Owner.BlackBoard.Desires.MeleeTarget.AddGreetToMe(Owner);
        }
    }

    //-----------------------------
    // 赠送
    //-----------------------------
    private void SendGift()
    {
        // The target is checked again because this runs later, as the gift dialog's callback.
        if (Owner.BlackBoard.Desires.MeleeTarget != null)
        {
            Owner.BlackBoard.Desires.MeleeTarget.AddGiftToMe(Owner);
        }
    }

    public void ActionGift()
    {
        // The gift dialog opens only when there is a melee target.
        if (Owner.BlackBoard.Desires.MeleeTarget != null)
        {
            ShellManager.Instance.ShowDialogSendGift(SendGift);
        }
    }

    public void ActionKiss()
    {
        // Sets the Kiss property on both the player's and the target's world state so both
        // planners can act on it.
        if (Owner.BlackBoard.Desires.MeleeTarget != null)
        {
            Owner.WorldState.SetWSProperty(E_PropKey.Kiss, true);
            Owner.BlackBoard.Desires.MeleeTarget.WorldState.SetWSProperty(E_PropKey.Kiss, true);
        }
    }
    //--------------------------------
    // AIKEY: 挑衅
    //--------------------------------
    public void ActionProvoke()
    {
        // Works like ActionGreet: the action is always queued, and the target is told only if
        // there is one.
        AgentAction action = AgentActionFactory.Create(AgentActionFactory.E_Type.Provoke);
        Owner.BlackBoard.ActionAdd(action);

        if (Owner.BlackBoard.Desires.MeleeTarget != null)
        {
            Owner.BlackBoard.Desires.MeleeTarget.AddProvokeToMe(Owner);
        }
    }


    public void ActionCheck()
    {
        switch (CheckType)
        {
            case E_CheckType.Start:
                StartMode();
                break;
            case E_CheckType.Game:
                ActionGame();
                break;
        }
    }

    public void StartMode()
    {
        // Logs a level-start event labelled from the first of MainNum, SideNum and ClassNum that
        // is not -1. The main label is MainNum - 2, clamped to at least 1: MainNum 2 gives "0-1",
        // and 5 gives "0-3". After that, the GameManager's current mode and level are entered
        // whichever branch ran.
        if (AppManager.Instance.ModeManager.MainNum != -1)
        {
            int level = AppManager.Instance.ModeManager.MainNum - 2;
            if (level < 1)
            {
                level = 1;
            }
            Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelStart, "0-" + level);
        }
        else if (AppManager.Instance.ModeManager.SideNum != -1)
        {
            int level = AppManager.Instance.ModeManager.SideNum;
            Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelStart, "1-" + level);
        }
        else if (AppManager.Instance.ModeManager.ClassNum != -1)
        {
            int classIndex = AppManager.Instance.ModeManager.ClassNum;
            // The class label also appends the saved ClassNum entry for that index.
            Platform.FlurryLogEventMap(FlurryTitle.Level, FlurryEvent.LevelStart, "2-" + classIndex + " " + AppManager.Instance.StoreManager.gameData.ClassNum[classIndex]);
        }

        GameMode mode = GameManager.Instance.GetGameMode(GameManager.Instance.GameMode, GameManager.Instance.LevelNum);
        GameManager.Instance.BlackBoard.GameModeEnter(mode);
    }

    /// <summary>
    /// Raycast result buffer reused by the wall check.
    /// </summary>
    private RaycastHit hitInfo;
    /// <summary>
    /// Position and rotation last given to the occlusion object.
    /// </summary>
    private Vector3 wallPos;
    private Quaternion wallRot;
    private float wallTime;
    private Vector3 talkPos;
    private Quaternion talkRot;
    /// <summary>
    /// Created in Awake, shown on wall hits and hidden by Update.
    /// </summary>
    private GameObject occlusion;

    /// <summary>
    /// Called by the CharacterController when it touches a collider while moving.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {

        if (hit.gameObject.layer == ObjectLayer.PlayerWall)
        {
            // While the occlusion object is already showing, more wall hits neither move it nor
            // extend its timer.
            if (occlusion.active == false)
            {
                // A 5-unit ray straight down on the PlayerWall mask places the object at the
                // transform of the wall found; if none is found, it goes one unit ahead of the
                // player.
                if (Physics.Raycast(Owner.Transform.position, -Vector3.up, out hitInfo, 5, ObjectLayerMask.PlayerWall))
                {
                    wallPos = hitInfo.transform.position;
                }
                else
                {
                    wallPos = Owner.Transform.position + Owner.Transform.forward;
                }
                wallTime = 1.0f;
                occlusion.transform.position = wallPos;
                // SetLookRotation points z along the wall normal, and the 90° yaw then turns it
                // about its own y axis.
                wallRot.SetLookRotation(hit.normal);
                wallRot = wallRot * Quaternion.Euler(0, 90, 0);
                occlusion.transform.rotation = wallRot;
                occlusion.SetActiveRecursively(true);
            }
            // Wall hits return here so they never count as agent bumps.
            return;
        }

        AgentHuman agent = hit.gameObject.GetComponent<AgentHuman>();
        // A bump counts only against a living agent, with the player's speed above 1 and the
        // 5-second cooldown over. The side of the hit comes from Utils.isRight, using the agent's
        // forward and the direction from the agent to the player.
        if (hitTime < Time.timeSinceLevelLoad
            && agent != null
            && Owner.BlackBoard.Speed > 1
            && agent.IsAlive)
        {
            hitTime = 5 + Time.timeSinceLevelLoad;

            AgentActionAIHit action = AgentActionFactory.Create(AgentActionFactory.E_Type.AIHit) as AgentActionAIHit;
            if (Utils.isRight(agent.Transform.forward, (Owner.Transform.position - agent.Transform.position)))
            {
                action.Type = E_AIHit.RIGHT;
            }
            else
            {
                action.Type = E_AIHit.LEFT;
            }

            agent.BlackBoard.ActionAdd(action);
        }
        else
        {
            // This branch also runs when an agent bump fails any check. A pickable object gets a
            // force of 100 along the direction from the player to the object, and it must have a
            // Rigidbody.
            InteractionObjectPick pick = hit.collider.GetComponent<InteractionObjectPick>();
            if (pick != null)
            {
                Vector3 dir = hit.collider.transform.position - Owner.Position;
                dir.Normalize();
                hit.collider.GetComponent<Rigidbody>().AddForce(dir * 100);
            }
        }
    }


    /// <summary>
    /// Freezes the player: movement input is cleared and turned off, speed is 0, the rest flag is
    /// set, the joystick is ended (which fires its move-end event and deactivates it) and the
    /// animation is reset.
    /// </summary>
    public void SetUnActive()
    {
        print("set UnActive");
        Controls.Move.ZeroInput();
        Controls.Move.Enabled = false;
        Owner.BlackBoard.Speed = 0;
        Owner.BlackBoard.IsRest = true;
        MonoInstance<UIPlaying>.Instance.Joystick.JoystickEnd();
        Player.Instance.Owner.AnimComponent.Reset();
    }

    /// <summary>
    /// Undoes SetUnActive's input lock: movement is turned back on and the joystick is reactivated
    /// and set up again; Speed is not restored here.
    /// </summary>
    public void SetActive()
    {
        print("set Active");
        Owner.BlackBoard.IsRest = false;
        Controls.Move.Enabled = true;
        MonoInstance<UIPlaying>.Instance.Joystick.gameObject.SetActiveRecursively(true);
        MonoInstance<UIPlaying>.Instance.Joystick.Init();
    }

    /// <summary>
    /// Skips the black-screen effect when isPass is true. After PlayerRevival it queues
    /// AimViewLeave and then Idle, in that order, and resets the playing UI.
    /// </summary>
    public void Revival(bool isPass = false)
    {
        if (!isPass)
        {
             BlackScreen.instance.BlackSc();
        }
       
        Owner.PlayerRevival();
        
        AgentAction leaveAction = AgentActionFactory.Create(AgentActionFactory.E_Type.AimViewLeave);
        Owner.BlackBoard.ActionAdd(leaveAction);
        AgentAction idleAction = AgentActionFactory.Create(AgentActionFactory.E_Type.Idle);
        Owner.BlackBoard.ActionAdd(idleAction);
        MonoInstance<UIPlaying>.Instance.ShowInit();

    }
}
