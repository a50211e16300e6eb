/*
 * Holds the AI state that an AgentHuman owner and its decision code share. Tuning groups are
 * serialized with the object; runtime flags, targets and timers are not. Each frame, Update picks
 * DangerousEnemy from a living visible target or from remembered facts, and PostUpdate retires
 * finished actions that ActionAdd queued. UpdateCombatSetting turns a remembered event into
 * changes to sight, attack type, defense or like, and Reset reloads level-dependent stats before
 * restoring health. Owner and ActionHandler must be assigned before Update, Reset or ActionAdd is
 * called.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using Sage;

[Serializable]
public class BlackBoard {
	/// <summary>
	/// Callback type through which each queued action is passed on to the listener in
	/// ActionHandler.
	/// </summary>
	public delegate void AgentActionHandler (AgentAction action);
	/// <summary>
	/// Callback type that receives the previous and the new weapon type.
	/// </summary>
	public delegate void WeaponChangeHandler (E_WeaponType oldWeapon, E_WeaponType newWeapon);

	[SerializeField]
	public  GoapSettings GoapSetup = new GoapSettings();
	[SerializeField]
	public  BaseSettings BaseSetup = new BaseSettings();
	[SerializeField]
	public  CombatSettings CombatSetup = new CombatSettings();
	[SerializeField]
	public  AttackSettings AttackSetup = new AttackSettings();
	[SerializeField]
	public  DesiredData Desires = new DesiredData();

	[NonSerialized]
	public AgentHuman Owner;
	[NonSerialized]
	public GameObject GameObject;
	[NonSerialized]
	public bool IsPlayer =false;
	[NonSerialized]
	public Vector3 MoveDir = Vector3.zero;
	[NonSerialized]
	public AgentHuman DangerousEnemy;
	[NonSerialized]
	private float m_Speed = 0f;
	[NonSerialized]
	public float RunStrength = 100f;
	[NonSerialized]
	public float CombatRange = 8f;
	[NonSerialized]
	public float MeleeRange = 4f;
	[NonSerialized]
	public int SlingGenNum = 0;
	[NonSerialized]
	public int SlingRdDir = 0;
	[NonSerialized]
	public AiRecon AiRecon;
	[NonSerialized]
	public bool IsJump;
	[NonSerialized] public bool IsPlayAttackAnim;
	[NonSerialized]
	public bool IsLock = false;
	[NonSerialized] public bool IsDefense;
	[NonSerialized] public bool IsAttack;
	[NonSerialized] public bool IsDodoge;
	[NonSerialized] public float DodgeTime; //无视伤害直到这个时间
	[NonSerialized]
	public float InjuryTime; //无视伤害时间
	/// <summary>
	/// Health and AiLevel are serialized, but Reset overwrites both from AppManager.
	/// </summary>
	public float Health;
	public int AiLevel;
	[NonSerialized] public bool IsRest = false;
	[NonSerialized] public bool IsAttackAim = false;
	[NonSerialized] public float AttackAimTime;//瞄准时间
	[NonSerialized]
	public bool IsAimView = false;
	[NonSerialized]
	public bool IsSlingLine = false;
	[NonSerialized]
	public E_EnemyType EnemyType = E_EnemyType.None;

	[NonSerialized]
	public int AttckTypeEnemyId = -1;
	[NonSerialized]
	public bool IsProtect = false;
	[NonSerialized]
	public bool IsTalk = false;
	[NonSerialized]
	public SpawnPointEnemy SpawnPointEnemy;
	[NonSerialized]
	public bool BusyAction = false;
	[NonSerialized]
	public bool Stop = false;
	public float SightFov, SightRange;
	[NonSerialized]
	public Vector3 DirToTarget;//方向
	[NonSerialized]
	public float DistanceToTarget;//距离
	[NonSerialized]
	public bool IsSlingNpc;
	[NonSerialized]
	public bool IsSlingNpcIdle;
	[NonSerialized]
	public float HelloTime;
	[NonSerialized]
	public float GiftTime;
	[NonSerialized]
	public bool IsKiss;
	[NonSerialized]
	public int GiftLike;
	[NonSerialized]
	public int GiftGroupType;
	[NonSerialized]
	public int GiftGroupNum;
	/// <summary>
	/// Actions that ActionAdd started and PostUpdate has not yet removed. Finished ones go back to
	/// AgentActionFactory.
	/// </summary>
	private List<AgentAction> m_ActiveActions = new  List<AgentAction>();

	public float Dodge ,Fear,Rage,Defense,Like;
	public E_AIAttackType AttackType;

	[NonSerialized]
	public AgentHuman AttackAgent;
	public AgentHuman VisibleTarget;
	// 事件通知到AI 世界
	public AgentActionHandler ActionHandler;
	// 武器变更
	public WeaponChangeHandler ChangeHandler;

	public float Speed { 
		get{ return m_Speed;} 
		set{ m_Speed = value;}
	}

	/// <summary>
	/// Records the action and then invokes ActionHandler directly, so a null handler throws here.
	/// </summary>
	public void ActionAdd(AgentAction action)
	{
		this.m_ActiveActions.Add(action);
		this.ActionHandler(action);
	}

	/// <summary>
	/// Keeps the world-state TargetNode on the owner's current position. It then drops a dead
	/// VisibleTarget before choosing DangerousEnemy in this order: the visible target, then the
	/// agent of a valid EnemyInjuredMe fact, then the agent of a valid PoliceAlarm fact. If none of
	/// these applies, it stays null.
	/// </summary>
	public void Update()
	{
		this.Owner.WorldState.SetWSProperty(E_PropKey.TargetNode, this.Owner.Position);

		if (this.VisibleTarget != null)
		{
			if (!this.VisibleTarget.IsAlive)
			{
				this.VisibleTarget = null;
			}
		}

		this.DangerousEnemy =this.VisibleTarget;

		Fact fact;
		if (this.DangerousEnemy == null)
		{
			fact = Owner.Memory.GetValidFact(E_EventTypes.EnemyInjuredMe);
			if (fact != null)
			{
				this.DangerousEnemy = fact.Agent;
			}
		}

		if (this.DangerousEnemy == null)
		{

			fact = Owner.Memory.GetValidFact(E_EventTypes.PoliceAlarm);
			if (fact != null)
			{
				this.DangerousEnemy = fact.Agent;


			}

		}

	}

	/// <summary>
	/// Removes at most one finished action per call, because it returns after the first hit. For
	/// example, if actions 0 and 2 are both inactive, only 0 is removed now and 2 waits for a later
	/// call. Returning right after RemoveAt also avoids stepping over the shifted element.
	/// </summary>
	public void PostUpdate()
	{
		for (int i = 0; i < m_ActiveActions.Count; i++)
		{
			if (!this.m_ActiveActions[i].IsActive())
			{
				this.ActionDone(this.m_ActiveActions[i]);
				this.m_ActiveActions.RemoveAt(i);
				return;
			}
		}
	}
	
	private void ActionDone(AgentAction action)
	{
		AgentActionFactory.Return(action);
	}

	public Vector3 GetEscapePoint()
	{
		// Random.Range with ints excludes the upper bound, so the index lies in [0,
		// Portal.Length). Outside the club at least one portal is needed.
		int portalId =  UnityEngine.Random.Range(0,GameManager.Instance.Portal.Length);
		if(Application.loadedLevel == (int)E_SceneType.CLUB)
		{
			return new Vector3(-1.6f,1.4f,8.6f);
		}
		return GameManager.Instance.Portal[portalId].transform.position;
	}

	/// <summary>
	/// A null fact zeroes SightRange and SightFov, so the agent sees nothing. Otherwise, the fact
	/// type decides which of sight, attack type, emotions or timers change. Types without a case
	/// leave everything as it is.
	/// </summary>
	public void UpdateCombatSetting(Fact fact = null)
	{
		if (fact == null)
		{
			this.SightRange = 0;
			this.SightFov = 0;
			return;
		}

		switch (fact.Type)
		{
		case E_EventTypes.EnemyInjuredMe:
			if(AppManager.Instance.GetGroupLevel(EnemyType) !=E_GroupLevel.Worship)
			{
			this.SightRange = this.BaseSetup.SightRangeInCombat;
			this.SightFov = this.BaseSetup.SightFovInCombat;
			this.AttackType = E_AIAttackType.Melee;
		}
			break;
		case E_EventTypes.PoliceAlarm:
			// The attack type is drawn only while sight is not yet at its combat range, so
			// repeated alarms do not reroll it.
			if (this.SightRange != this.BaseSetup.SightRangeInCombat)
		{
			this.SightRange = this.BaseSetup.SightRangeInCombat;
			this.SightFov = this.BaseSetup.SightFovInCombat;
			// Random.Range with ints returns 0 to 99, so values 0 to 49 give Melee: an even 50/50
			// split.
			if (UnityEngine.Random.Range(0, 100) < 50)
				this.AttackType = E_AIAttackType.Melee;
			else
				this.AttackType = E_AIAttackType.Remote;
		}
			break;

		case E_EventTypes.EnemyInjuredFriend:
			// Raised defense is clamped; with Defense 95 and a modifier of 10, SetDefense gets 105
			// and stores DefenseMax (100).
			this.SetDefense(this.Defense + this.CombatSetup.DefenseFriendInjuryModificator);
			this.SightRange = this.BaseSetup.SightRangeInCombat;
			this.SightFov = this.BaseSetup.SightFovInCombat;
			break;

		case E_EventTypes.ProvokeToMe:
			
			// When the group level is Repect or Worship, a provocation changes nothing. Any other
			// level widens sight and reports a ProvokePolice crime.
			if (AppManager.Instance.GetGroupLevel (EnemyType) == E_GroupLevel.Repect
				||AppManager.Instance.GetGroupLevel (EnemyType) == E_GroupLevel.Worship) {
				
			} else {
				this.SightRange = this.BaseSetup.SightRangeInCombat;
				this.SightFov = this.BaseSetup.SightFovInCombat;
				AppManager.Instance.CrimeManager.HandlerCrime(E_CrimeType.ProvokePolice);
			}
			break;
			
		case E_EventTypes.SayHelloToMe:
			// Sets a deadline 5 seconds after the current level time.
			this.HelloTime = Time.timeSinceLevelLoad + 5;
			break;
		case E_EventTypes.GiftToMe:
            // The float cast keeps the division from truncating. Mathf.Lerp clamps its factor to
            // 0..1, so the acceptance chance runs from 40 to 100 percent. For example, charm 50
            // gives 0.5 and a 70 percent chance; charm 150 is capped at 100.
            float rate = (float)AppManager.Instance.GetPlayerProperty(E_PlayerProperty.Charm) / 100;
            rate = Mathf.Lerp(40f, 100f, rate);
			if(UnityEngine.Random.Range(0f,100f) < rate)
			{
				this.GiftTime = Time.timeSinceLevelLoad + 5;
				// The gift values come from the player's blackboard, not from this one.
				ShellManager.Instance.ShowDialogGetGift(Player.Instance.Owner.BlackBoard.GiftLike 
				                                        ,Player.Instance.Owner.BlackBoard.GiftGroupType 
				                                        ,Player.Instance.Owner.BlackBoard.GiftGroupNum);

				// The player's GiftLike is added to Like, then clamped to the LikeMin..LikeMax
				// range.
				this.SetLike(this.Like + Player.Instance.Owner.BlackBoard.GiftLike);
			}
			else 
			{                
                // Utils.IsBoy on this agent's EnemyType only chooses the pronoun in the rejection
                // toast.
                if(Utils.IsBoy (Owner.BlackBoard.EnemyType))
					Platform.ToastShort("He rejected the present!");
				else
					Platform.ToastShort("She rejected the present!");
			}
			
            break;
		}
	}

	/// <summary>
	/// Each Set method stores the value clamped to its CombatSettings Min..Max range. For example,
	/// SetDodge(40) with DodgeMin 60 stores 60, and SetDodge(130) stores DodgeMax 100.
	/// </summary>
	public void SetDodge(float value)
	{
		this.Dodge = value;
		if (this.Dodge > this.CombatSetup.DodgeMax)
		{
			this.Dodge = this.CombatSetup.DodgeMax;
		}
		else if (this.Dodge < this.CombatSetup.DodgeMin)
		{
			this.Dodge = this.CombatSetup.DodgeMin;
		}
	}
	public void SetFear(float value)
	{
		this.Fear = value;
		if (this.Fear > this.CombatSetup.FearMax)
		{
			this.Fear = this.CombatSetup.FearMax;
		}
		else if (this.Fear < this.CombatSetup.FearMin)
		{
			this.Fear = this.CombatSetup.FearMin;
		}
	}
	public void SetRage(float value)
	{
		this.Rage = value;
		if (this.Rage > this.CombatSetup.RageMax)
		{
			this.Rage = this.CombatSetup.RageMax;
		}
		else if (this.Rage < this.CombatSetup.RageMin)
		{
			this.Rage = this.CombatSetup.RageMin;
		}
	}

	public void SetDefense(float value)
	{
		this.Defense = value;
		if (this.Defense > this.CombatSetup.DefenseMax)
		{
			this.Defense = this.CombatSetup.DefenseMax;
		}
		else if (this.Defense < this.CombatSetup.DefenseMin)
		{
			this.Defense = this.CombatSetup.DefenseMin;
		}

	}

	public void SetLike(float value)
	{
		this.Like = value;
		if (this.Like > this.CombatSetup.LikeMax)
		{
			this.Like = this.CombatSetup.LikeMax;
		}
		else if (this.Like < this.CombatSetup.LikeMin)
		{
			this.Like = this.CombatSetup.LikeMin;
		}
	}
	/// <summary>
	/// Rage, Dodge, Fear and Like go to their minimums, while Defense goes to its maximum. Level
	/// stats are then fetched for the current AI level and EnemyType.
	/// </summary>
	public void Reset()
	{
		Rage = CombatSetup.RageMin;
		Dodge = CombatSetup.DodgeMin;
		Fear = CombatSetup.FearMin;
		Defense = CombatSetup.DefenseMax;

		AiLevel = AppManager.Instance.GetAiLevel();
		this.BaseSetup.MaxHealth = AppManager.Instance.GetAiMaxHealth(AiLevel,Owner.BlackBoard.EnemyType);
		this.BaseSetup.AttackDamage = AppManager.Instance.GetAiDamage(AiLevel,Owner.BlackBoard.EnemyType);
		// The fetched time is scaled by 1/1000, so 3000 becomes 3.
		this.BaseSetup.AttackTime = AppManager.Instance.GetAiTime(AiLevel,Owner.BlackBoard.EnemyType)/1000f;

		// This must follow the MaxHealth assignment above, because RealMaxHealth reads
		// BaseSetup.MaxHealth for non-players.
		Health = this.RealMaxHealth;
		Like = CombatSetup.LikeMin;
		AttackType = AttackSetup.AttackType;
		Desires.MeleeTarget = null;
		Desires.MeleeTriggerOn = false;
		AttckTypeEnemyId = -1;
		IsProtect = false;
		IsTalk = false;
		if (this.AiRecon != null)
		{
			this.AiRecon.Reset();
		}
	
	}
	/// <summary>
	/// Players take their maximum from AppManager; every other agent uses BaseSetup.MaxHealth as
	/// Reset last set it.
	/// </summary>
	public float RealMaxHealth {
		get{
			if(IsPlayer)
			{
				return AppManager.Instance.GetPlayerMaxHealth();
			}else
			{
				return this.BaseSetup.MaxHealth;
			}
		}
	}
	#region Settings

	[System.Serializable]
	public class BaseSettings
	{
        public float m_MaxRunSpeed = 4f;
		public float m_MaxWalkSpeed = 1f;
		[NonSerialized]
		public float MaxHealth = 100f;
		[NonSerialized]
		public float AttackDamage = 25f;
		[NonSerialized]
		public float AttackTime = 3f;
		public float SpeedSmooth = 2f;
		[NonSerialized]
		public float SightFovInCombat = 60f;
		[NonSerialized]
		public float SightRangeInCombat = 20f;
		[NonSerialized]
		public float RollDistance = 1f;

		public float MaxRunSpeed
		{
			get { return this.m_MaxRunSpeed; }
			set { this.m_MaxRunSpeed = value; }
		}

		public float MaxWalkSpeed
		{
			get { return this.m_MaxWalkSpeed; }
			set { this.m_MaxWalkSpeed = value; }
		}


	}

	[System.Serializable]
	public class CombatSettings
	{
		public float DodgeMax = 100; // Dodging
		public float DodgeMin = 60;  // Dodging

		public float DodgeModificator = 10; // Dodging

		public float FearMax = 100; //恐惧
		public float FearMin;

		public float RageMax = 100; //愤怒
		public float RageMin = 60;
		
		public float RageModificator = 80;

		public float DefenseMax = 100; //防卫自己
		public float DefenseMin;


		[NonSerialized]
		public float DefenseFriendInjuryModificator = 10; //被攻击人的朋友
		
		public float DefenseModificator = 10;



		public float LikeMax = 100; //亲密
		public float LikeMin;
	}

	
	[System.Serializable]
	public class GoapSettings
	{
		
		public float CheckEventDelay = 0.8f;

		public float CheckEventRelevancy = 0.7f;
		


		public float DodgeDelay = 5f;
		
		public float DodgeRelevancy = 0.9f;
		



		public float GoToDelay = 0.5f;
		//前往
		public float GoToRelevancy = 0.5f;



		public float KeepCombatRangeDelay = 0.6f;
		//维持战斗范围
		public float KeepCombatRangeRelevancy = 0.6f;



		public float KillTargetRelevancy = 0.85f;
		//杀死目标	



		public float LookAtTargetDelay = 0.4f;
		
		public float LookAtTargetRelevancy = 0.7f;
		//看目标	



		public float MoveDelay = 0.1f;
		
		public float MoveRelevancy = 0.5f;
		//移动



		public float PlayAnimRelevancy = 0.95f;
		//播放动画



		public float ReloadDelay = 1f;
		
		public float ReloadRelevancy = 0.8f;
		//装载



		public float RunAwayDelay = 10f;
		
		public float RunAwayRelevancy = 0.85f;
		//逃跑



		public float WeaponChangeDelay = 0.1f;
		
		public float WeaponChangeRelevancy = 0.8f;
		//改变武器



		public float JumpRelevancy = 0.5f; //跳
		public float JumpDelay = 0.1f;
		
		public float ChaseRelevancy = 0.9f; //追赶
		public float ChaseDelay = 2f;
		

		public float DefenseRelevancy = 0.7f; //防御
		public float DefenseDelay = 2f;
		
		public float DodgePlayerDelay = 0.5f;
		
		public float DodgePlayerRelevancy = 0.9f;
		
		public float KissDelay = 1.0f;
		
		public float KissRelevancy = 0.9f;
	}


	[System.Serializable]
	public class AttackSettings
	{
		/// <summary>
		/// Reset copies this into BlackBoard.AttackType, which UpdateCombatSetting may later
		/// override.
		/// </summary>
		public E_AIAttackType AttackType;
	}


	/// <summary>
	/// Holds the movement, attack, target and animation requests for the current decision.
	/// </summary>
	public class DesiredData
	{
		private float m_MoveSpeedModifier = 0;
		public Quaternion Rotation;
		public Vector3 MoveDirection;
		public List<GameObject> PatrolPoints = new List<GameObject>();
		public E_Direction RollDirection;
		public float WalkDir = 0.5f;
		public float RunDir = 0.5f;
		public bool JumpTrigger;
		public bool MeleeTriggerOn;
		public bool WeaponTriggerOn;
		public bool WeaponTriggerUp;

		public bool DodgeOn;

		public AgentHuman MeleeTarget;

		public AgentHuman RemoteTarget;
		
		public AgentHuman InteractionTarget;

		public string Animation;
		
		public float JumpSpeed;
		
		public InteractionObject InteractionObject;

		public float MoveSpeedModifier
		{ 
			get{ return this.m_MoveSpeedModifier;} 
			set{ this.m_MoveSpeedModifier = value;} 
		}

		public bool LookAtTarget = true;

		public E_WeaponType WeaponType;

		public E_BoxingType BoxingType;

		/// <summary>
		/// Clears only MoveDirection; triggers, targets and other requests keep their values.
		/// </summary>
		public void Reset()
		{
			this.MoveDirection = Vector3.zero;
		}
	}

	#endregion
}
