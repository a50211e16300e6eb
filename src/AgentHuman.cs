/*
 * Drives one human character, player or NPC, in the scene. It fetches sibling components, holds a
 * BlackBoard, WorldState, Memory and GOAP goal manager, and updates them on a timer from
 * LateUpdate. Hits arrive through OnProjectileHit and wait a short delay in pendingHits.
 * OnProjectileDone then works out friendship, guard, stun and per-mode counters, subtracts
 * GetDamage and queues injury or death actions on the BlackBoard. Social events become timed Facts
 * in Memory and the WorldState Event property. Weapon, glove and hat models are loaded from
 * Resources by their stored number and parented to bones found in Awake.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Sage;
using AnimationOrTween;

/// <summary>
/// Overrides HeadPosition, IsAlive and HealthPercent from its base and uses the base's Transform,
/// Position, Forward and GameObject members.
/// </summary>
public class AgentHuman : Agent
{
	/// <summary>
	/// Shared state for this agent: health, enemy type, desires and queued actions. Awake points it
	/// back at this agent and its GameObject.
	/// </summary>
	public BlackBoard BlackBoard = new BlackBoard();
	public bool debugGOAP = false;
	public bool debugAnims = false;
	
	/// <summary>
	/// Child named Target, looked up in Awake; it stays null when there is no such child.
	/// </summary>
	[System.NonSerialized]
	public Transform TransformTarget;
		/// <summary>
		/// The bone transforms are set in Awake from the first child whose Neck bone path resolves.
		/// They stay null if no child has that path.
		/// </summary>
		[System.NonSerialized]
		public Transform TransformRightFinger;
	[System.NonSerialized]
	public Transform TransformRightHand;
	[System.NonSerialized]
	public Transform TransformLeftHand;
	[System.NonSerialized]
	public Transform TransformHead;
	/// <summary>
	/// Models are created on demand by ShowBat, ShowSling, LoadGloves and ShowHat. Those methods
	/// compare the number in each model's name, read through Utils.GetStrNum, with the stored item
	/// number.
	/// </summary>
	[System.NonSerialized]
	public GameObject Bat;
	[System.NonSerialized]
	public GameObject Sling;
	[System.NonSerialized]
	public GameObject GlovesL;
	[System.NonSerialized]
	public GameObject GlovesR;
	[System.NonSerialized]
	public GameObject Hat;
	[System.NonSerialized]
	public Transform TransformEye;
	
	/// <summary>
	/// Maps E_GOAPAction to the GOAPAction that GOAPActionFactory built for this agent. Each type
	/// can be added only once, because Hashtable.Add throws on a duplicate key.
	/// </summary>
	Hashtable Actions = new Hashtable();
	/// <summary>
	/// Created in Awake before ResetAgent, which resets it.
	/// </summary>
	GOAPManager GoalManager;
	
	public WorldState WorldState { get; private set; }
	public NavMeshAgent NavMeshAgent { get; private set; }
	public Memory Memory { get; private set; }
	
	[HideInInspector]
	[SerializeField]
	ComponentPlayer m_PlayerComponent; // 保存此值可以方便Sage删除或增加新组件
	CharacterController m_CharacterController;
	AnimComponent m_AnimComponent;
	ComponentWeapons m_WeaponsComponent;
	SkinnedMeshRenderer m_SkinnedMeshRenderer;
	ComponentSensors m_SensorsComponent;
	BoxCollider m_BoxCollider;
	ComponentEnemy m_ComponentEnemy;
	Rigidbody m_Rigidbody;

	/// <summary>
	/// Seconds between AI updates for NPCs, shared by every agent because it is static. The
	/// player's timer is never advanced, so once level time passes it the player runs UpdateAgent
	/// on every LateUpdate.
	/// </summary>
	public static float AgentUpdateTime = 0.1f;
	float TimeToUpdateAgent;

	/// <summary>
	/// Health bar made in Start by InitHpProgress. Every method that uses it checks it for null
	/// first.
	/// </summary>
	public HPProgress hpProgress;
	
	public ComponentSensors SensorsComponent
	{
		get
		{
			return m_SensorsComponent;
		}
	}

	public Rigidbody Rigidbody 
	{
		get
		{
			return m_Rigidbody;
		}
	}

	public BoxCollider BoxColler 
	{
		get
		{
			return m_BoxCollider;
		}
	}

	public bool IsPlayer
	{
		get
		{
			return BlackBoard.IsPlayer;
		}
	}

	public SkinnedMeshRenderer SkinnedMeshRenderer {
		get 
		{
			return m_SkinnedMeshRenderer;
		}
	}

	public ComponentWeapons WeaponsComponent
	{
		get
		{
			return m_WeaponsComponent;
		}
	}
			
	public AnimComponent AnimComponent
	{
		get
		{
			return m_AnimComponent;
		}
	}
		
	public ComponentPlayer PlayerComponent
	{
		get
		{
			return m_PlayerComponent;
		}
	}
			
	public CharacterController CharacterController
	{
		get
		{
			return m_CharacterController;
		}
	}
	
	public ComponentEnemy ComponentEnemy
	{
		get
		{
			return m_ComponentEnemy;
		}
	}
	
	/// <summary>
	/// Returns null when the type was never added, since the Hashtable indexer gives null for a
	/// missing key and casting null succeeds.
	/// </summary>
	public GOAPAction GetAction(E_GOAPAction	type)
	{
		return (GOAPAction)Actions[type];
	}
	
	/// <summary>
	/// Builds the action through GOAPActionFactory with this agent as its owner. Adding the same
	/// type twice throws.
	/// </summary>
	public void AddGOAPAction(E_GOAPAction action) // 不要在外部调用
	{
		Actions.Add(action, GOAPActionFactory.Create(action, this));
	}
	
	/// <summary>
	/// Needs GoalManager, which exists only after Awake.
	/// </summary>
	public void AddGOAPGoal(E_GOAPGoals goal)
	{
		GoalManager.AddGoal(goal);
	}
	
	/// <summary>
	/// Unlike the other goal methods, this one tolerates a call before Awake and returns null.
	/// </summary>
	public GOAPGoal GetGOAPGoal(E_GOAPGoals goal)
	{
		if(null == GoalManager)
			return null;
		return GoalManager.GetGoal(goal);
	}
	
	public void InitializeGOAP()
	{
		GoalManager.Initialize();
	}
	
	/// <summary>
	/// Returns E_INVALID when no goal is active. GoalManager must already exist.
	/// </summary>
	public E_GOAPGoals GetCurrentGoalsType()
	{
		if(null == GoalManager.CurrentGoal)
			return E_GOAPGoals.E_INVALID;
		
		return GoalManager.CurrentGoal.GoalType;
	}
	
	/// <summary>
	/// A point 2 units along the agent's own up axis. Example: an upright agent at (0,0,0) gives
	/// (0,2,0).
	/// </summary>
	public override Vector3 HeadPosition
	{
		get
		{
			return Transform.position + transform.up * 2.0f;
		}
	}
	
	public bool IsBusy
	{
		get
		{
			return BlackBoard.BusyAction;
		}
	}
	
	/// <summary>
	/// Order matters here. BlackBoard, WorldState, GoalManager and Memory must exist and components
	/// must be fetched before ResetAgent resets them. ResetAgent runs before NavMeshAgent is
	/// fetched, so its NavMeshAgent block is skipped here.
	/// </summary>
	void Awake()
	{
		Initialize();

		BlackBoard.Owner = this;
		BlackBoard.GameObject = GameObject;
		WorldState = new WorldState();
		GoalManager = new GOAPManager(this);
		
		Memory = new Memory(this);
		
		PrefabPreAwake();
		
		ResetAgent();

		// FindChild takes a direct child name, or a slash-separated path as in the bone lookups
		// below.
		TransformTarget = transform.FindChild("Target");
		// Scans children in order and stops at the first whose Neck path resolves. The finger,
		// hand and head paths are taken from that same child.
		for(int i = 0 ; i < transform.childCount ; ++ i)
		{
			TransformEye = transform.GetChild(i).FindChild("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck");
			if(TransformEye != null){
				TransformRightFinger = transform.GetChild(i).FindChild ("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/Bip001 R Finger1");
				TransformRightHand = transform.GetChild(i).FindChild ("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand");
				TransformLeftHand = transform.GetChild(i).FindChild ("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand");
				TransformHead = transform.GetChild(i).FindChild ("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 Head");
				break;
			}
		}
		NavMeshAgent = GetComponent<NavMeshAgent>();
	}
	
	/// <summary>
	/// Start runs after this object's Awake, so the hand and head bones are already found when
	/// models attach to them. For the player, the stored weapon choice picks the first weapon.
	/// Boxing shows gloves with isFirst set, so no boxing UI appears. Bat or sling is only
	/// requested through Desires and the WeaponChange property.
	/// </summary>
	void Start()
	{
		InitHpProgress();
		
		// Action必须在start中处理
		BlackBoard.ChangeHandler += ChangeHandler;
		if(IsPlayer)
		{
			if(AppManager.Instance.StoreManager.playerBaseData.WeaponType == E_WeaponType.Boxing)
				ShowGloves(true);
			else if(AppManager.Instance.StoreManager.playerBaseData.WeaponType == E_WeaponType.Bat)
			{
				BlackBoard.Desires.WeaponType = E_WeaponType.Bat;
				WorldState.SetWSProperty(E_PropKey.WeaponChange, true);
			}
			else if(AppManager.Instance.StoreManager.playerBaseData.WeaponType == E_WeaponType.Sling)
			{
				BlackBoard.Desires.WeaponType = E_WeaponType.Sling;
				WorldState.SetWSProperty(E_PropKey.WeaponChange, true);
			}
			ShowHat();
		}
	}

	/// <summary>
	/// Instantiates the HPProgress prefab from Resources and parents it under the 3D UI root with
	/// an identity local transform. It stays hidden until ShowHpProgress.
	/// </summary>
	void InitHpProgress()
	{
		GameObject hpprogressObj = UnityEngine.Object.Instantiate(Resources.Load("Object/HPProgress")) as GameObject;
		hpProgress = hpprogressObj.GetComponent<HPProgress>();

		hpProgress.transform.parent = MonoInstance<UIPlaying>.Instance.UIRoot3D.transform;
		hpProgress.transform.localPosition = Vector3.zero;
		hpProgress.transform.localRotation = Quaternion.identity;
		hpProgress.transform.localScale = Vector3.one;
		HideHPProgress();
	}

	/// <summary>
	/// Holds one entry per EnemyType value, the last for None (the player), and sets how high the
	/// health bar sits, plus 0.1. Example: a height of 0.3 puts the bar 0.4 above the position.
	/// </summary>
	static float[] hpBarHeight = new float[] { 0.3f, 0.3f, 0.5f, 0.3f, 0.5f, 0.3f, 0.5f, 0.3f, 0.4f, 0.5f, 0.3f, 0.5f, 0.6f, 0.3f};
	/// <summary>
	/// Called every LateUpdate while the agent is alive. EnemyType cast to int must be 0 to 13 to
	/// index the 14 entries.
	/// </summary>
	public void UpdateHpProgress_Pot()
	{
		Vector3 pos = Transform.position + Vector3.up * (hpBarHeight[(int)BlackBoard.EnemyType] + 0.1f);
		if(hpProgress != null)
		{
			hpProgress.UpdatePosition(pos);
		}
	}

	public void UpdateHpProgress_Value()
	{
		if(hpProgress != null)
		{
			hpProgress.UpdateProgress(HealthPercent);
		}
	}
	/// <summary>
	/// Does nothing while hpProgress is null, as in Awake's ResetAgent before Start has created the
	/// bar.
	/// </summary>
	public void HideHPProgress()
	{
		if(null != hpProgress)
			hpProgress.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Runs only for NPCs, and only while the bar is inactive, so repeated hits do not rerun it.
	/// The recursive activation also turns on the Defense and Attack children, so they are switched
	/// off again. The bar is then filled with the current health fraction.
	/// </summary>
	public void ShowHpProgress()
	{
		if(hpProgress != null && !IsPlayer && !hpProgress.gameObject.active)
		{
			hpProgress.gameObject.SetActiveRecursively(true);
			hpProgress.Defense.SetActiveRecursively(false);
			hpProgress.Attack.SetActiveRecursively(false);
			
			UpdateHpProgress_Value();
		}
	}
	
	/// <summary>
	/// Dead or inactive agents do no AI work, and their bar is not moved. Example: with
	/// AgentUpdateTime 0.1, an NPC updated at t=3.00 next updates on the first LateUpdate after
	/// t=3.10.
	/// </summary>
	void LateUpdate()
	{
		if(IsAlive)
		{
			UpdateHpProgress_Pot();
			if(TimeToUpdateAgent < Time.timeSinceLevelLoad)
			{
				UpdateAgent();
				if(!IsPlayer)
					TimeToUpdateAgent = Time.timeSinceLevelLoad + AgentUpdateTime;
			}
		}
	}
	
	/// <summary>
	/// One AI tick. Start is set true only when GoalManager ends the tick with no current goal.
	/// </summary>
	void UpdateAgent()
	{
		BlackBoard.Update();
		GoalManager.UpdateCurrentGoal();
		GoalManager.ManageGoals();
		Memory.Update();
		BlackBoard.PostUpdate();
		
		WorldState.SetWSProperty(E_PropKey.Start, GoalManager.CurrentGoal == null);
	}
	
	/// <summary>
	/// Returns the agent to its spawn state. StopAllCoroutines also cancels a pending SetProtectAI.
	/// Goals, blackboard, world state and memory are reset, and the world-state keys get their
	/// starting values, with Start and DoSpawnAction true.
	/// </summary>
	void ResetAgent()
	{
		StopAllCoroutines();
		
		GoalManager.Reset();
		BlackBoard.Reset();
		WorldState.Reset();
		WorldState.SetWSProperty(E_PropKey.Start, true);
		WorldState.SetWSProperty(E_PropKey.DoSpawnAction, true);
		WorldState.SetWSProperty(E_PropKey.AtTargetPos, false);
		WorldState.SetWSProperty(E_PropKey.TargetNode, Vector3.zero);
		WorldState.SetWSProperty(E_PropKey.LookingAtTarget, false);
		WorldState.SetWSProperty(E_PropKey.SeeEnemy, false);
		WorldState.SetWSProperty(E_PropKey.EnemyLookingAtMe, false);
		WorldState.SetWSProperty(E_PropKey.AheadOfEnemy, false);
		WorldState.SetWSProperty(E_PropKey.KillTarget, false);		
		WorldState.SetWSProperty(E_PropKey.Jump, false);
		WorldState.SetWSProperty(E_PropKey.EnemyLookingAtMe, false);
		WorldState.SetWSProperty(E_PropKey.Patrol, false);
		WorldState.SetWSProperty(E_PropKey.WeaponChange, false);
		WorldState.SetWSProperty(E_PropKey.InDodge, false);
		WorldState.SetWSProperty(E_PropKey.InDefense, false);
		WorldState.SetWSProperty(E_PropKey.Event, E_EventTypes.None);
		Memory.Reset();
		if(null != NavMeshAgent)
		{
			// If enabling the NavMeshAgent throws, the GameObject goes back to Mission and the
			// rest of the reset is skipped. The bar is then not hidden, and pending hits are kept.
			try
			{
				if(!NavMeshAgent.enabled)
					NavMeshAgent.enabled = true;
			}
			catch(Exception)
			{
				Mission.Instance.ReturnAgent(GameObject);
				return;
			}
		}

		HideHPProgress();

		// Drops hits still in flight, so a respawned agent takes no damage from before its reset.
		pendingHits.Clear();
	}
		
	/// <summary>
	/// Caches components. The box collider and skinned mesh renderer may come from this object or a
	/// child. A missing component is left null, and its property then returns null.
	/// </summary>
	public void PrefabPreAwake()
	{
		m_CharacterController = GetComponent<CharacterController>();
		m_SensorsComponent = GetComponent<ComponentSensors>();
		m_AnimComponent = GetComponent<AnimComponent>();
		m_PlayerComponent = GetComponent<ComponentPlayer>();
		m_WeaponsComponent = GetComponent<ComponentWeapons>();
		m_BoxCollider = GetComponentInChildren<BoxCollider>();
		m_SkinnedMeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>(); 
		m_ComponentEnemy = GetComponent<ComponentEnemy>();
		m_Rigidbody = GetComponent<Rigidbody>();
	}
	
	/// <summary>
	/// Routed through AddFactToMemory so that the blackboard and the Event world-state property
	/// also see the gift.
	/// </summary>
	public void AddGiftToMe(AgentHuman target)
	{
		Fact fact = FactsFactory.Create(E_EventTypes.GiftToMe);
		fact.Type = E_EventTypes.GiftToMe;
		fact.Position = target.Position;
		fact.Delay = UnityEngine.Random.Range(0.3f, 0.7f);
		fact.LiveTime = 5.0f;
		fact.Agent = target;
		
		AddFactToMemory(fact);
	}

	/// <summary>
	/// Level time before which AddGreetToOther and AddProvokeToOther do nothing. Receiving a greet
	/// or provoke, or sending one, pushes it 5 s ahead.
	/// </summary>
	private float eventTime;
	public void AddGreetToMe(AgentHuman target)
	{
		eventTime = 5 + Time.timeSinceLevelLoad;
		Fact fact = FactsFactory.Create(E_EventTypes.SayHelloToMe);
		fact.Type = E_EventTypes.SayHelloToMe;
		fact.Position = target.Position;
		fact.Delay = UnityEngine.Random.Range(0.3f, 0.7f);
		fact.LiveTime = 2.0f;
		fact.Agent = target;
		
		AddFactToMemory(fact);
	}
	
	/// <summary>
	/// Acts only after the cooldown, and then about 11% of the time: Range(0,100) returns 0 to 99,
	/// and only 0 to 10 pass. The group level must be Repect or Worship; otherwise nothing happens
	/// and eventTime stays as it is.
	/// </summary>
	public void AddGreetToOther(AgentHuman target)
	{
		if(eventTime > Time.timeSinceLevelLoad)
			return;
		
		if(UnityEngine.Random.Range(0, 100) > 10)
			return;
		
		E_GroupLevel level = AppManager.Instance.GetGroupLevel(BlackBoard.EnemyType);
		if(level == E_GroupLevel.Repect || level == E_GroupLevel.Worship)
		{
			eventTime = 5 + Time.timeSinceLevelLoad;
			Fact fact = FactsFactory.Create(E_EventTypes.SayHelloToOther);
			fact.Type = E_EventTypes.SayHelloToOther;
			fact.Position = target.Position;
			fact.Delay = UnityEngine.Random.Range(0.3f, 0.7f);
			fact.LiveTime = 2.0f;
			fact.Agent = target;
			
			AddFactToMemory(fact);
		}
	}
	
	/// <summary>
	/// Same cooldown and 11% roll as AddGreetToOther, but only for groups at the Normal level.
	/// </summary>
	public void AddProvokeToOther(AgentHuman target)
	{
		if(eventTime > Time.timeSinceLevelLoad)
			return;
		
		if(UnityEngine.Random.Range(0, 100) > 10)
			return;
		
		E_GroupLevel level = AppManager.Instance.GetGroupLevel(BlackBoard.EnemyType);
		if(level == E_GroupLevel.Normal)
		{
			eventTime = 5 + Time.timeSinceLevelLoad;
			Fact fact = FactsFactory.Create(E_EventTypes.ProvokeToOther);
			fact.Type = E_EventTypes.ProvokeToOther;
			fact.Position = target.Position;
			fact.Delay = UnityEngine.Random.Range(0.3f, 0.7f);
			fact.LiveTime = 2.0f;
			fact.Agent = target;
			
			AddFactToMemory(fact);
		}
	}
	
	/// <summary>
	/// Always records the fact and resets the 5 s cooldown. Being provoked therefore also blocks
	/// this agent from greeting or provoking others for that time.
	/// </summary>
	public void AddProvokeToMe(AgentHuman target)
	{
		eventTime = 5 + Time.timeSinceLevelLoad;
		Fact fact = FactsFactory.Create(E_EventTypes.ProvokeToMe);
		fact.Type = E_EventTypes.ProvokeToMe;
		fact.Position = target.Position;
		fact.Delay = UnityEngine.Random.Range(0.3f, 0.7f);
		fact.LiveTime = 2.0f;
		fact.Agent = target;
		
		AddFactToMemory(fact);
	}
	
	/// <summary>
	/// Threat facts have no delay and leave eventTime alone.
	/// </summary>
	public void AddThreatToOther(AgentHuman target)
	{
		Fact fact = FactsFactory.Create(E_EventTypes.ThreatToOther);
		fact.Type = E_EventTypes.ThreatToOther;
		fact.Position = target.Position;
		fact.Delay = 0;
		fact.LiveTime = 2.0f;
		fact.Agent = target;
		
		AddFactToMemory(fact);
	}
	
	public void AddThreatToMe(AgentHuman target)
	{
		Fact fact = FactsFactory.Create(E_EventTypes.ThreatToMe);
		fact.Type = E_EventTypes.ThreatToMe;
		fact.Position = target.Position;
		fact.Delay = 0;
		fact.LiveTime = 2.0f;
		fact.Agent = target;
		
		AddFactToMemory(fact);
	}
	
	/// <summary>
	/// Memory keeps the fact, and the blackboard adjusts its combat settings from it. The Event
	/// property is overwritten each time, so the last fact added wins.
	/// </summary>
	public void AddFactToMemory(Fact fact)
	{
		Memory.AddFact(fact);
		BlackBoard.UpdateCombatSetting(fact);
		WorldState.SetWSProperty(E_PropKey.Event, fact.Type);
	}
	
	/// <summary>
	/// fact.Type is left as FactsFactory.Create made it, while the Event property is set from
	/// eventType. agent.Position is read, so agent must not be null.
	/// </summary>
	public void AddFactToMemory(E_EventTypes eventType, AgentHuman agent, float lifetime, float delay)
	{
		Fact fact = FactsFactory.Create(eventType);
		fact.Agent = agent;
		fact.Delay = delay;
		fact.LiveTime = lifetime;
		fact.Position = agent.Position;
		
		Memory.AddFact(fact);
		BlackBoard.UpdateCombatSetting(fact);
		WorldState.SetWSProperty(E_PropKey.Event, eventType);
	}

	/// <summary>
	/// Hit timers run here on Time.deltaTime, separate from the AI timer in LateUpdate.
	/// </summary>
	void Update()
	{
		UpdateProjectile();
	}

	/// <summary>
	/// Counts every pending hit down, then walks the list backwards so that removing an entry does
	/// not skip the next one. Several hits can land in the same frame. Example: a boxing hit lands
	/// on the first frame its timer drops below zero, about 0.4 s after it arrived.
	/// </summary>
	void UpdateProjectile()
	{
		if(null != pendingHits)
		{
			for(int i = 0 ; i < pendingHits.Count ; ++ i)
				pendingHits[i].timeToInjury -= Time.deltaTime;

			for(int i = pendingHits.Count - 1 ; i >= 0 ; -- i)
			{
				if(pendingHits[i].timeToInjury < 0)
				{
					OnProjectileDone(pendingHits[i].agent);
					pendingHits.Remove(pendingHits[i]);
				}
			}
		}
	}

	/// <summary>
	/// Hits received but not yet applied. Each holds the attacker and the seconds left before
	/// OnProjectileDone runs.
	/// </summary>
	List<AgentPro> pendingHits = new List<AgentPro> ();
	/// <summary>
	/// Only queues the hit: boxing lands after 0.4 s, every other projectile type after 0.1 s.
	/// Death, friendship and dodge are checked only when the delay ends.
	/// </summary>
	public void OnProjectileHit(Projectile projectile)
	{
		if(projectile.ProjectileType == E_ProjectileType.Boxing)
		{
			AgentPro pendingHit = new AgentPro();
			pendingHit.agent = projectile.Agent;
			pendingHit.timeToInjury = 0.4f;
			
			pendingHits.Add (pendingHit);
		}
		else
		{
			AgentPro pendingHit = new AgentPro();
			pendingHit.agent = projectile.Agent;
			pendingHit.timeToInjury = 0.1f;
			
			pendingHits.Add (pendingHit);
		}


	}

	/// <summary>
	/// Under protection, only the player counts as a friend. Otherwise two agents are friends when
	/// neither is the player, so NPC hits on NPCs are ignored and any hit involving the player goes
	/// through.
	/// </summary>
	public bool IsFriends(AgentHuman agent)
	{
		if(BlackBoard.IsProtect)
		{
			if(agent == Player.Instance.Owner)
				return true;
			else
				return false;
		}

		else if(Player.Instance.Owner != this && agent != Player.Instance.Owner)
			return true;
		
		else
			return false;
	}
	/// <summary>
	/// Applies one queued hit. It returns early when either side is dead, when the player attacker
	/// is inside its dodge or injury window, when the two are friends, or when this agent is
	/// dodging. For an NPC target it first sets isAttackAndNoDodge, isDefense and isStun, because
	/// GetDamage and the reaction choice read them.
	/// </summary>
	public void OnProjectileDone(AgentHuman agent)
	{
		if(!agent.IsAlive) return;
		if(!IsAlive) return;

		if(agent.IsPlayer && (agent.BlackBoard.DodgeTime > Time.timeSinceLevelLoad || agent.BlackBoard.InjuryTime > Time.timeSinceLevelLoad))
			return;

		if(IsFriends(agent))
			return;

		if(BlackBoard.IsDodoge)
			return;

		// Becomes true when this NPC is attacking and the attacker is not dodging. The hit still
		// deals damage, but no Injury action is queued for it below.
		isAttackAndNoDodge = false;
		if(!IsPlayer)
		{
			if(BlackBoard.IsAttack)
			{
				if(!agent.BlackBoard.IsDodoge)
					isAttackAndNoDodge = true;
				else if(AppManager.Instance.ModeManager.ModeType == E_GameMode.Attack)
				{
					AppManager.Instance.ModeManager.AttackDodgeNum ++;
				}
			}
			
			isDefense = false;
			isStun = false;
			// For a guarding NPC: a Disrupt boxing attack stuns and calls SetDefense(0), and a
			// dodging attacker also calls SetDefense(0). Bat hits call it on every second hit:
			// batHitNum goes 1, then 2, and is reset to 0.
			if(BlackBoard.IsDefense)
			{
				isDefense = true;
				
				if(agent.BlackBoard.Desires.BoxingType == E_BoxingType.Disrupt)
				{
					isStun = true;
					BlackBoard.SetDefense(0);
				}
				else if(agent.BlackBoard.IsDodoge)
				{
					BlackBoard.SetDefense(0);
				}
				else if(agent.WeaponsComponent.CurrentWeapon == E_WeaponType.Bat)
				{
					batHitNum ++;
					if(batHitNum == 2)
					{
						batHitNum = 0;
						BlackBoard.SetDefense(0);
					}
				}
			}
			else if(agent.BlackBoard.Desires.BoxingType == E_BoxingType.Disrupt)
			{
				isStun = true;
			}
			else if(agent.WeaponsComponent.CurrentWeapon == E_WeaponType.Bat)
			{
				batHitNum = 0;
			}

			// Any hit on an NPC in Normal mode opens a 5 s window. The respect tutorial below shows
			// only when the player is hit outside that window.
			if(AppManager.Instance.ModeManager.ModeType == E_GameMode.Normal)
			{
				AppManager.Instance.PlayerInjuryOtherTime = Time.timeSinceLevelLoad + 5;
			}
		}
		else
		{
			// When the player is hit, Tutorial mode shows the attack hint once, guarded by
			// ShowAttack. Normal mode shows the respect tutorial once ever, because
			// TutorialRespect is saved.
			if(AppManager.Instance.ModeManager.ModeType == E_GameMode.Tutorial && !AppManager.Instance.ModeManager.ShowAttack)
			{
				AppManager.Instance.ModeManager.ShowAttack = true;
				ShellManager.Instance.TutorialMenu.ShowAttack();
			}

			if(AppManager.Instance.ModeManager.ModeType == E_GameMode.Normal && !AppManager.Instance.StoreManager.gameData.TutorialRespect
			   && AppManager.Instance.PlayerInjuryOtherTime < Time.timeSinceLevelLoad)
			{
				AppManager.Instance.StoreManager.gameData.TutorialRespect = true;
				AppManager.Instance.StoreManager.Save();
				ShellManager.Instance.ShowDialogTutorialRespect();
			}
		}
		
		// Sling mode scores instead of damaging. A hit on a marked sling NPC counts once and
		// clears the mark, and any other hit counts as wrong. An Injury action plays,
		// AfterSlingProjectile runs after 0.2 s, and the method returns with health unchanged.
		if(AppManager.Instance.ModeManager.ModeType == E_GameMode.Sling)
		{
			if(BlackBoard.IsSlingNpc)
			{
				BlackBoard.IsSlingNpc = false;
				AppManager.Instance.ModeManager.SlingNum ++;
			}
			else
			{
				AppManager.Instance.ModeManager.SlingWrongNum ++;
			}
		
			// 增加受伤动作
			AgentActionInjury injury = AgentActionFactory.Create(AgentActionFactory.E_Type.Injury) as AgentActionInjury;
			BlackBoard.ActionAdd(injury);
			Invoke("AfterSlingProjectile", 0.2f);
			return;
		}
		else if(AppManager.Instance.ModeManager.ModeType == E_GameMode.Attack && agent.IsPlayer)
		{
			if(agent.WeaponsComponent.CurrentWeapon == E_WeaponType.Bat)
				AppManager.Instance.ModeManager.AttackNoBat = false;
			else if(agent.WeaponsComponent.CurrentWeapon == E_WeaponType.Sling)
				AppManager.Instance.ModeManager.AttackSlingTargetNum ++;
		}
		
		// Any hit on the player in Stolen mode clears StolenNoHurt.
		if(AppManager.Instance.ModeManager.ModeType == E_GameMode.Stolen && IsPlayer)
			AppManager.Instance.ModeManager.StolenNoHurt = false;
		
		// A protected agent takes damage but skips the bar, saving, memory, sound and the Invoke
		// below. It only queues Injury while alive, or Death otherwise.
		if(BlackBoard.IsProtect)
		{
			BlackBoard.Health -= GetDamage(agent);
			if(IsAlive)
			{
				AgentActionInjury injury = AgentActionFactory.Create(AgentActionFactory.E_Type.Injury) as AgentActionInjury;
				BlackBoard.ActionAdd(injury);
			}
			else
			{
				AgentActionDeath action = AgentActionFactory.Create(AgentActionFactory.E_Type.Death) as AgentActionDeath;
				BlackBoard.ActionAdd(action);
			}
			return;
		}
		
		BlackBoard.Health -= GetDamage(agent);
		
		if(IsPlayer)
		{
			// Outside Normal mode, while MainNum is not -1 and is at most 3, a hit never takes the
			// player below 10 health.
			if(AppManager.Instance.ModeManager.ModeType != E_GameMode.Normal
			   && AppManager.Instance.ModeManager.MainNum != -1 && AppManager.Instance.ModeManager.MainNum <= 3 && BlackBoard.Health < 10)
				BlackBoard.Health = 10;

			// The stored health is truncated to an int, e.g. 37.8 becomes 37.
			AppManager.Instance.StoreManager.playerBaseData.Heath = (int)BlackBoard.Health;
			AppManager.Instance.StoreManager.SavePositon();
		}
		UpdateHpProgress_Value();
		
		// In protect missions of Attack mode, a hit NPC makes the attacker its sensor target, one
		// frame later through SetSensorTarget.
		if(AppManager.Instance.ModeManager.ModeType == E_GameMode.Attack && AppManager.Instance.ModeManager.IsProtect && !IsPlayer)
		{
			SetSensorTarget(agent);
		}
		// A surviving target shows its bar (NPCs only) and remembers the attacker as
		// EnemyInjuredMe for 2 s after a 0.1 to 0.3 s delay. An NPC target also tells every other
		// NPC whose visible target is that attacker, through EnemyInjuredFriend.
		if(IsAlive)
		{
			ShowHpProgress();
			AddFactToMemory(E_EventTypes.EnemyInjuredMe, agent, 2, UnityEngine.Random.Range(0.1f, 0.3f));
			List<GameObject> list = Mission.Instance.GetActiveAgents();
			if(!IsPlayer)
			{
				for(int i = 0 ; i < list.Count ; ++ i)
				{
					AgentHuman agentBase = list[i].GetComponent<AgentHuman>();
					if(agentBase.IsPlayer)
						continue;
			
					if(agentBase == this)
						continue;
			
					if(agentBase.BlackBoard.VisibleTarget == agent)
					{
						agentBase.AddFactToMemory(E_EventTypes.EnemyInjuredFriend, agent, 2.0f, UnityEngine.Random.Range(0.1f, 0.3f));
					}
				}
			}

			// A stun plays the broken-defence sound. Otherwise Utils.IsBoy on this agent's enemy
			// type picks the hit sound.
			if(isStun)
				AudioManager.Instance.PlaySound(SoundIds.Broken_defence);
			else if(Utils.IsBoy(BlackBoard.EnemyType))
				AudioManager.Instance.PlaySound(SoundIds.Hit_man);
			else
				AudioManager.Instance.PlaySound(SoundIds.Hit_woman);

			// A guard that held without a stun plays InjuryFake. Otherwise Injury plays, unless
			// isAttackAndNoDodge is set.
			if(isDefense && !isStun)
			{
				AgentActionInjuryFake injuryFake = AgentActionFactory.Create(AgentActionFactory.E_Type.InjuryFake) as AgentActionInjuryFake;
				BlackBoard.ActionAdd(injuryFake);
			}
			else if(!isAttackAndNoDodge)
			{
				AgentActionInjury injury = AgentActionFactory.Create(AgentActionFactory.E_Type.Injury) as AgentActionInjury;
				BlackBoard.ActionAdd(injury);
			}

			// After 0.2 s, a hit on an NPC in Normal mode goes to the crime manager, and a hit on the
			// player takes the player out of aim view.
			Invoke("AfterProjectileDone", 0.2f);
		}
		else
		{
			// A dead player records the killer's group as DeathGroupType, and a dead NPC calls
			// AddAttack. Either way, a Death action is queued.
			if(IsPlayer)
			{
				AppManager.Instance.DeathGroupType = Utils.GetGroupType(agent.BlackBoard.EnemyType);
			}
			else
			{
				AppManager.Instance.AddAttack();
			}
			
			Debug.Log ("death ");
			AgentActionDeath action = AgentActionFactory.Create(AgentActionFactory.E_Type.Death) as AgentActionDeath;
			BlackBoard.ActionAdd(action);
		}
	}

	/// <summary>
	/// Per-hit flags written by OnProjectileDone and read by GetDamage and the reaction choice.
	/// batHitNum keeps counting bat hits on a guarding NPC across hits.
	/// </summary>
	bool isAttackAndNoDodge;
	bool isDefense;
	bool isStun;
	int batHitNum;
	/// <summary>
	/// Damage this agent takes from the given attacker. When the player hits an NPC, the weapon
	/// formulas read isDefense and isStun, so OnProjectileDone must set those flags before calling
	/// this. Boxing example: attack 70 and glove attack 2 give 70/7 + 2*3 = 16, and a blocked hit
	/// that does not break the guard gives 16/4 = 4.
	/// </summary>
	public float GetDamage(AgentHuman agent)
	{
		// The attacker's base AttackDamage is used for NPC-on-NPC hits and for NPC hits on the
		// player.
		float damage = agent.BlackBoard.BaseSetup.AttackDamage;
		if(IsPlayer)
		{
			// When the player is hit and GetHatDistance is not zero, a hit after attackTime deals
			// 0 and opens a new window of hatDistance seconds. Hits inside the window deal full
			// base damage. Example: with hatDistance 3, a hit at t=10 deals 0, hits before t=13
			// deal full damage, and the first hit after t=13 deals 0 again.
			hatDistance = AppManager.Instance.GetHatDistance();
			if(hatDistance != 0)
			{
				if(attackTime < Time.timeSinceLevelLoad)
				{
					damage = 0;
					attackTime = Time.timeSinceLevelLoad + hatDistance;
				}
			}
			else
				damage = agent.BlackBoard.BaseSetup.AttackDamage;
		}
		else if(agent.IsPlayer)
		{
			// When the player hits an NPC, damage comes from the player's Attack or Shot property
			// and the equipped item's three store properties. These stay 0 when the item number is
			// -1.
			float attack, shot, addAttack = 0, addDefense = 0, critical = 0;
			attack = AppManager.Instance.GetPlayerProperty(E_PlayerProperty.Attack);
			shot = AppManager.Instance.GetPlayerProperty(E_PlayerProperty.Shot);
			if(agent.WeaponsComponent.CurrentWeapon == E_WeaponType.Boxing)
			{
				if(AppManager.Instance.StoreManager.gameData.GlovesNum != -1)
				{
					addAttack = AppManager.Instance.GetGlovesProperty(0);
					addDefense = AppManager.Instance.GetGlovesProperty(1);
					critical = AppManager.Instance.GetGlovesProperty(2);
				}
				// Example: attack 70 and glove defense property 1 give 70/7 + 1*8 = 18 when a
				// Disrupt breaks the guard. A stun on an unguarded NPC is quartered like a blocked
				// hit.
				if(isDefense)
				{
					if(isStun)
						damage = attack / 7 + addDefense * 8;
					else
						damage = (attack / 7 + addAttack * 3) / 4;
				}
				else if(isStun)
					damage = (attack / 7 + addAttack * 3) / 4;
				else
					damage = attack / 7 + addAttack * 3;
				// The critical chance is critical/25, so a value of 5 gives a 20% chance of
				// double damage.
				if(UnityEngine.Random.Range(0f, 1f) < critical / 25)
					damage *= 2;
			}
			else if(agent.WeaponsComponent.CurrentWeapon == E_WeaponType.Sling)
			{
				// Example: shot 35 and sling attack property 2 give 35/7 + 2*3 = 11, or 11/4 =
				// 2.75 against a guard. isStun does not change sling damage.
				if(AppManager.Instance.StoreManager.gameData.SlingNum != -1)
				{
					addAttack = AppManager.Instance.GetSlingProperty(0);
					addDefense = AppManager.Instance.GetSlingProperty(1);
					critical = AppManager.Instance.GetSlingProperty(2);
				}
				if(isDefense)
					damage = (shot / 7 + addAttack * 3) / 4;
				else
					damage = shot / 7 + addAttack * 3;
				// Sling criticals triple the damage, with the same critical/25 chance as gloves.
				if(UnityEngine.Random.Range(0f, 1f) < critical / 25)
					damage *= 3;
			}
			else if(agent.WeaponsComponent.CurrentWeapon == E_WeaponType.Bat)
			{
				// Bat damage uses a factor of 5 and halves against a guard: attack 70 and property
				// 2 give 10 + 10 = 20, or 10 when guarded. The extra roll uses the second
				// property. With addDefense 5 the chance is 10% and the factor is 0.2 + 5/15,
				// about 0.53. Values above 12 push the factor over 1.
				if(AppManager.Instance.StoreManager.gameData.BatNum != -1)
				{
					addAttack = AppManager.Instance.GetBatProperty(0);
					addDefense = AppManager.Instance.GetBatProperty(1);
					critical = AppManager.Instance.GetBatProperty(2);
				}
				if(isDefense)
					damage = (attack / 7 + addAttack * 5) / 2;
				else
					damage = attack / 7 + addAttack * 5;
				if(UnityEngine.Random.Range(0f, 1f) < addDefense / 50)
					damage *= 0.2f + addDefense / 15;
			}
			return damage;
		}
		return damage;
	}

	/// <summary>
	/// Invoked 0.2 s after a sling-mode hit. If a SlingAI action with a running agent action
	/// exists, its motion becomes Run. GetAction gives null when there is no SlingAI action, and
	/// the is test then fails.
	/// </summary>
	public void AfterSlingProjectile()
	{
		if(GetAction(E_GOAPAction.SlingAI) is GOAPActionSlingAI
		   && (GetAction(E_GOAPAction.SlingAI) as GOAPActionSlingAI).Action != null)
			(GetAction(E_GOAPAction.SlingAI) as GOAPActionSlingAI).Action.Motion = E_MotionType.Run;
	}

	public void AfterProjectileDone()
	{
		if(Player.Instance.Owner != this)
		{
			if(AppManager.Instance.ModeManager.ModeType == E_GameMode.Normal)
			{
				AppManager.Instance.CrimeManager.HandlerCrime(BlackBoard.EnemyType);
			}
		}
		else if(BlackBoard.IsAimView)
		{
			PlayerComponent.AimViewLeave();
		}
	}
	
	/// <summary>
	/// Places this agent at a spawn point and configures it from a SpawnPointEnemy. The
	/// NavMeshAgent is off while the position is chosen, and ResetAgent turns it back on after the
	/// move.
	/// </summary>
	void Activate(SpawnPoint spawn)
	{
		NavMeshAgent.enabled = false;
		
		if(spawn is SpawnPointEnemy)
		{
			BlackBoard.EnemyType = (spawn as SpawnPointEnemy).EnemyType;
			SpawnPointEnemy.E_InitState initState = (spawn as SpawnPointEnemy).InitState;
			// Run and Sling share the spawn's PatrolPoints list object. Patrol copies it into a
			// new list and falls back to the spawn's Route when it is empty. Goto needs exactly
			// one point, whose position becomes the spawn's GotoPosition.
			if(initState == SpawnPointEnemy.E_InitState.Run)
			{
				BlackBoard.Desires.PatrolPoints = (spawn as SpawnPointEnemy).PatrolPoints;
			}
			else if(initState == SpawnPointEnemy.E_InitState.Patrol)
			{
				BlackBoard.Desires.PatrolPoints = new List<GameObject>();
				List<GameObject> patrolPoints = (spawn as SpawnPointEnemy).PatrolPoints;
				for(int i = 0 ; i < patrolPoints.Count ; ++ i)
					BlackBoard.Desires.PatrolPoints.Add(patrolPoints[i]);

				if(BlackBoard.Desires.PatrolPoints.Count == 0)
				{
					if((spawn as SpawnPointEnemy).Route == null)
						print(spawn.name);
					BlackBoard.Desires.PatrolPoints = (spawn as SpawnPointEnemy).Route.GetList();
				}
			}
			else if(initState == SpawnPointEnemy.E_InitState.Sling)
			{
				BlackBoard.Desires.PatrolPoints = (spawn as SpawnPointEnemy).PatrolPoints;
			}
			else if(initState == SpawnPointEnemy.E_InitState.Goto)
			{
				if((spawn as SpawnPointEnemy).PatrolPoints.Count != 1)
					print("Go To Position wrong " + spawn.name);
				else
					(spawn as SpawnPointEnemy).GotoPosition = (spawn as SpawnPointEnemy).PatrolPoints[0].transform.position;
			}
			BlackBoard.SightFov = (spawn as SpawnPointEnemy).InitSightFov;
			BlackBoard.SightRange = (spawn as SpawnPointEnemy).InitSightRange;
			// In Normal mode from MainNum 3 on, hated groups always get a 60° field of view and a range
			// of 10. Neutral groups get the same 10% of the time.
			if(AppManager.Instance.StoreManager.gameData.MainNum > 2 && AppManager.Instance.ModeManager.ModeType == E_GameMode.Normal)
			{
				if(AppManager.Instance.GetGroupLevel(BlackBoard.EnemyType) == E_GroupLevel.Hate)
				{
					BlackBoard.SightFov = 60;
					BlackBoard.SightRange = 10;
				}
				else if(AppManager.Instance.GetGroupLevel(BlackBoard.EnemyType) == E_GroupLevel.Normal
				   && UnityEngine.Random.Range(0, 100) < 10)
				{
					BlackBoard.SightFov = 60;
					BlackBoard.SightRange = 10;
				}
			}
		}
		
		// Snaps to any collider within 5 units below a point 1 unit above the spawn, so the spawn
		// may sit up to 4 units over the ground. With no hit, the spawn position is used as it is.
		if(Physics.Raycast(spawn.transform.position + Vector3.up, -Vector3.up, out hit, 5))
		{
			Transform.position = hit.point;
		}
		else
		{
			Transform.position = spawn.transform.position;
		}
		ResetAgent();
		
		Transform.rotation = spawn.transform.rotation;
		BlackBoard.Desires.Rotation = spawn.transform.rotation;
		NavMeshAgent.enabled = true;
		HideHPProgress();

		// RichBoy, BullyGirl and SportGirl pick melee or remote at 50%, since Range(0,2) yields 0
		// or 1. Protect missions force melee.
		if(BlackBoard.EnemyType == E_EnemyType.RichBoy ||
		   BlackBoard.EnemyType == E_EnemyType.BullyGirl ||
		   BlackBoard.EnemyType == E_EnemyType.SportGirl)
		{
			if(UnityEngine.Random.Range(0, 2) == 0)
				BlackBoard.AttackType = E_AIAttackType.Melee;
			else
				BlackBoard.AttackType = E_AIAttackType.Remote;
			if(AppManager.Instance.ModeManager.IsProtect)
			{
				BlackBoard.AttackType = E_AIAttackType.Melee;
			}
		}
	}
	
	void Activate()
	{
	}
		
	/// <summary>
	/// False once health reaches 0 or the GameObject is inactive.
	/// </summary>
	public override bool IsAlive
	{
		get
		{
			return BlackBoard.Health > 0 && GameObject.active;
		}
	}
	
	/// <summary>
	/// Fraction of RealMaxHealth, e.g. 30 of 120 gives 0.25.
	/// </summary>
	public override float HealthPercent
	{
		get
		{
			return BlackBoard.Health / BlackBoard.RealMaxHealth;
		}
	}

	/// <summary>
	/// Both directions are flattened to the ground plane, so height differences do not count.
	/// Example: at the default 60°, a point 45° to the side is forward and one at 90° is not.
	/// </summary>
	public bool IsHumanFoward(Vector3 pos, float angle = 60f)
	{
		Vector3 forward = Forward;
		Vector3 direction = pos - Position;
		
		direction.y = forward.y = 0;
		if(Vector3.Angle(forward, direction) < angle)
			return true;
		
		return false;
	}

	/// <summary>
	/// Same test, against the camera's forward direction, measured from this agent's position.
	/// </summary>
	public bool IsCameraFoward(Vector3 pos, float angle = 60.0f)
	{
		Vector3 forward = GameCamera.Instance.CameraForward;
		Vector3 direction = pos - Position;
		
		direction.y = forward.y = 0;
		if(Vector3.Angle(forward, direction) < angle)
			return true;
		
		return false;
	}

	public bool IsFoward(Vector3 pos)
	{
		return Utils.isForward(Transform.forward, pos - Position);
	}
	
	/// <summary>
	/// Clears the spawn point's IsAlwaysAlive and IsProduce flags. When a Rigidbody exists, it
	/// turns kinematic off and enables the box collider, reversing the settings from StartKissAI
	/// and SetDeath.
	/// </summary>
	void Deactivate()
	{
		GoalManager.Reset();
		
		if(null != BlackBoard.SpawnPointEnemy)
		{
			BlackBoard.SpawnPointEnemy.IsAlwaysAlive = false;
			BlackBoard.SpawnPointEnemy.IsProduce = false;
		}
		
		HideHPProgress();
		
		if(null != Rigidbody)
		{
			Rigidbody.isKinematic = false;
			BoxColler.enabled = true;
		}
	}

	/// <summary>
	/// Invoked 2 s after an NPC's SetDeath to hand the GameObject back to Mission.
	/// </summary>
	public void DeathReturn()
	{
		Mission.Instance.ReturnAgent(gameObject);
	}

	/// <summary>
	/// Skipped at High quality and for teachers and police. Integer Range excludes its maximum, so
	/// boys cost -2 or -1 respect and others -3 or -2. The change is added to the group's RepuNum
	/// entry, saved and shown.
	/// </summary>
	void ReduceRespect()
	{
		if(QualityManager.CurrentQuality == Quality.High)
			return;
		
		if(BlackBoard.EnemyType != E_EnemyType.Teacher && BlackBoard.EnemyType != E_EnemyType.Police)
		{
			int index = (int)Utils.GetGroupType(BlackBoard.EnemyType);
			int respectChange;
			if(Utils.IsBoy(BlackBoard.EnemyType))
				respectChange = UnityEngine.Random.Range(-2, 0);
			else
				respectChange = UnityEngine.Random.Range(-3, -1);
			AppManager.Instance.StoreManager.gameData.RepuNum[index] += respectChange;
			AppManager.Instance.StoreManager.Save();
			ShellManager.Instance.ShowDialogRespect(index, respectChange);
		}
	}
	/// <summary>
	/// For an NPC, logs a KnockDown event with one code per group, checking bosses first. Unless
	/// protected, it lowers respect and places a death box offset by the player's forward vector.
	/// It stops movement, disables the collider, updates Move or Attack counters, and returns to
	/// Mission after 2 s. A protected NPC's death fails an Attack mission.
	/// </summary>
	public void SetDeath()
	{
		if(!BlackBoard.IsPlayer)
		{
			if(Utils.IsBoss(BlackBoard.EnemyType))
			{
				Platform.FlurryLogEventMap(FlurryTitle.Interaction, FlurryEvent.KnockDown, "5");
			}
			else if(Utils.GetGroupType(BlackBoard.EnemyType) == E_GroupType.Nerds)
			{
				Platform.FlurryLogEventMap(FlurryTitle.Interaction, FlurryEvent.KnockDown, "0");
			}
			else if(Utils.GetGroupType(BlackBoard.EnemyType) == E_GroupType.Preppies)
			{
				Platform.FlurryLogEventMap(FlurryTitle.Interaction, FlurryEvent.KnockDown, "1");
			}
			else if(Utils.GetGroupType(BlackBoard.EnemyType) == E_GroupType.Bullies)
			{
				Platform.FlurryLogEventMap(FlurryTitle.Interaction, FlurryEvent.KnockDown, "2");
			}
			else if(Utils.GetGroupType(BlackBoard.EnemyType) == E_GroupType.Jocks)
			{
				Platform.FlurryLogEventMap(FlurryTitle.Interaction, FlurryEvent.KnockDown, "3");
			}
			else if(Utils.GetGroupType(BlackBoard.EnemyType) == E_GroupType.Security)
			{
				Platform.FlurryLogEventMap(FlurryTitle.Interaction, FlurryEvent.KnockDown, "4");
			}
			if(!BlackBoard.IsProtect)
			{
				ReduceRespect();
				GameManager.Instance.GenDeathBox(Transform.position + Player.Instance.Owner.Forward);
			}
			
			BlackBoard.MoveDir = Vector3.zero;
			BlackBoard.Speed = 0;
			HideHPProgress();
			NavMeshAgent.Stop();
			BoxColler.enabled = false;
			
			// Count ModeMove
			if(AppManager.Instance.ModeManager.ModeType == E_GameMode.Move)
			{
				if(Utils.GetGroupType(BlackBoard.EnemyType) == E_GroupType.Bullies)
					AppManager.Instance.ModeManager.MoveEnmeyNum ++;
			}
			else if(AppManager.Instance.ModeManager.ModeType == E_GameMode.Attack)
			{
				if(BlackBoard.IsProtect)
					GameManager.Instance.GameComponentMode.MissionFail(true);
				else
					AppManager.Instance.ModeManager.AttackNum ++;
			}
			Invoke("DeathReturn", 2);
		}
		else
		{
			BlackBoard.Speed = 0;

			// Only Normal mode lets the player die and reload, after 1 s. Other modes fail the mission
			// at once.
			if(AppManager.Instance.ModeManager.ModeType != E_GameMode.Normal)
			{
				GameManager.Instance.GameComponentMode.PlayerDeathMissionFail();
			}
			else
			{
				DelayPlayerDeath(true);
			}
		}
	}

	/// <summary>
	/// True waits 1 s through Invoke; false reloads at once.
	/// </summary>
	public void DelayPlayerDeath(bool isDelay)
	{
		if(isDelay)
			Invoke("PlayerDeath", 1);
		else
			PlayerDeath();
	}

	/// <summary>
	/// Stores the player's health for the next load: full RealMaxHealth at High quality, 10
	/// otherwise. It sets PortalData to SCHOOL with id -1, resets crimes and loads the loading
	/// scene.
	/// </summary>
	public void PlayerDeath()
	{
		BlackBoard.Speed = 0;
		if(QualityManager.CurrentQuality == Quality.High)
			AppManager.Instance.StoreManager.playerBaseData.Heath = (int)Player.Instance.Owner.BlackBoard.RealMaxHealth;
		else
			AppManager.Instance.StoreManager.playerBaseData.Heath = 10;
		AppManager.Instance.StoreManager.Save();
		AppManager.Instance.PortalData = new PortalData();
		AppManager.Instance.PortalData.type = E_SceneType.SCHOOL;
		AppManager.Instance.PortalData.id = -1;
		
		AppManager.Instance.CrimeManager.Reset();
		UnityEngine.Application.LoadLevel ("loading");
	}

	/// <summary>
	/// The basketball hooks only queue Idle, BasketThrow or Basketball actions on the blackboard.
	/// </summary>
	public void EndBasketball()
	{
		AgentActionIdle idle = AgentActionFactory.Create(AgentActionFactory.E_Type.Idle) as AgentActionIdle;
		BlackBoard.ActionAdd(idle);
	}

	public void StartThrowBasketball()
	{
		AgentActionBasketThrow throwAction = AgentActionFactory.Create(AgentActionFactory.E_Type.BasketThrow) as AgentActionBasketThrow;
		BlackBoard.ActionAdd(throwAction);
	}

	public void StartBasketBall()
	{
		AgentActionBasketball play = AgentActionFactory.Create(AgentActionFactory.E_Type.Basketball) as AgentActionBasketball;
		BlackBoard.ActionAdd(play);
	}

	/// <summary>
	/// Asks for the bat, or for boxing if the bat is already current. Only the desire and the
	/// WeaponChange property change here.
	/// </summary>
	public void UseBat()
	{
		if(WeaponsComponent.CurrentWeapon != E_WeaponType.Bat)
		{
			BlackBoard.Desires.WeaponType = E_WeaponType.Bat;
		}
		else
		{
			BlackBoard.Desires.WeaponType = E_WeaponType.Boxing;
		}
		WorldState.SetWSProperty(E_PropKey.WeaponChange, true);
	}

	/// <summary>
	/// Frees the held interaction object, unparents it and drops it 0.7 to the player's right and
	/// 0.5 up. Desires.InteractionObject must not be null.
	/// </summary>
	public void UseObjLeave()
	{
		BlackBoard.Desires.InteractionObject.FreeObj();
		BlackBoard.Desires.InteractionObject.transform.parent = null;
		BlackBoard.Desires.InteractionObject.transform.position = Player.Instance.Owner.Transform.position + Player.Instance.Owner.Transform.right * 0.7f + Player.Instance.Owner.Transform.up * 0.5f;
		BlackBoard.Desires.InteractionObject = null;
	}

	/// <summary>
	/// Unlike UseSling, always asks for the sling and never toggles.
	/// </summary>
	public void ChangeSlingInMode()
	{
		BlackBoard.Desires.WeaponType = E_WeaponType.Sling;
		WorldState.SetWSProperty(E_PropKey.WeaponChange, true);
	}
	public void UseSling()
	{
		if(WeaponsComponent.CurrentWeapon != E_WeaponType.Sling)
		{
			BlackBoard.Desires.WeaponType = E_WeaponType.Sling;
		}
		else
		{
			BlackBoard.Desires.WeaponType = E_WeaponType.Boxing;
		}
		WorldState.SetWSProperty(E_PropKey.WeaponChange, true);
	}
	
	/// <summary>
	/// Sets WeaponChange even when boxing is already current, with Desires left unchanged.
	/// </summary>
	public void UseBoxing()
	{
		if(WeaponsComponent.CurrentWeapon != E_WeaponType.Boxing)
		{
			BlackBoard.Desires.WeaponType = E_WeaponType.Boxing;
		}
		WorldState.SetWSProperty(E_PropKey.WeaponChange, true);
	}

	/// <summary>
	/// Stops the NavMeshAgent from moving or turning the transform, disables the box collider and
	/// makes the rigidbody kinematic. EndKissAI reverses each of these.
	/// </summary>
	public void StartKissAI()
	{
		NavMeshAgent.updatePosition = false;
		NavMeshAgent.updateRotation = false;
		BoxColler.enabled = false;
		Rigidbody.isKinematic = true;
		AnimComponent.StartKiss();
	}

	public void EndKissAI()
	{
		Rigidbody.isKinematic = false;
		BoxColler.enabled = true;
		NavMeshAgent.updatePosition = true;
		NavMeshAgent.updateRotation = true;
	}

	public void StopAttack()
	{
		BlackBoard.Desires.WeaponTriggerOn = false;
		AnimComponent.StopAimAttack();
	}

	
	/// <summary>
	/// Subscribed in Start to the blackboard's ChangeHandler. It hides the old weapon's models,
	/// touching gloves only if they were loaded, and stops the sling animation. Then it shows the
	/// new weapon; ThrowPlayer shows only the use-object UI.
	/// </summary>
	public void ChangeHandler(E_WeaponType oldWeapon, E_WeaponType newWeapon)
	{
		switch(oldWeapon)
		{
		case E_WeaponType.Boxing:
			if(GlovesL != null)
			{
				GlovesL.SetActiveRecursively(false);
				GlovesR.SetActiveRecursively(false);	
			}
			break;
		case E_WeaponType.Bat:
			Bat.SetActiveRecursively(false);
			break;
		case E_WeaponType.Sling:
			Sling.SetActiveRecursively(false);
			AnimComponent.StopSling();
			break;
		}
		
		switch(newWeapon)
		{
		case E_WeaponType.Bat:
			ShowBat();
			break;
		case E_WeaponType.Sling:
			ShowSling();
			break;
		case E_WeaponType.Boxing:
			ShowGloves();
			break;
			
		case E_WeaponType.ThrowPlayer:
			MonoInstance<UIPlaying>.Instance.ShowUseObj();
			break;
		}
	}

	public void PlayerRevival()
	{
		BlackBoard.Health = BlackBoard.RealMaxHealth;
	}

	/// <summary>
	/// Prepares a tutorial opponent: 16 health of 16, goals reset, no guard or dodge, and an
	/// EnemyInjuredMe fact naming the player.
	/// </summary>
	public void SetTutorial()
	{
		BlackBoard.IsTalk = false;
		BlackBoard.Health = 16;
		BlackBoard.BaseSetup.MaxHealth = 16;
		GoalManager.Reset();	
		BlackBoard.SetDefense(0);
		BlackBoard.SetDodge(0);
		AddFactToMemory(E_EventTypes.EnemyInjuredMe, Player.Instance.Owner, 2, UnityEngine.Random.Range(0.1f, 0.3f));
	}
	
	public bool CanFire()
	{
		return true;
	}
	
	/// <summary>
	/// SetProtectAI sets the target at the end of the frame. ResetAgent's StopAllCoroutines cancels
	/// it if it has not run yet.
	/// </summary>
	public void SetSensorTarget(AgentHuman agent)
	{
		StartCoroutine(SetProtectAI(agent));
	}
	
	/// <summary>
	/// The sensors component must hold an EyesAi sensor of type SensorEyesAI.
	/// </summary>
	IEnumerator SetProtectAI(AgentHuman agent)
	{
		yield return new WaitForEndOfFrame();
		
		(SensorsComponent.GetSensor(E_SensorType.EyesAi) as SensorEyesAI).SetMyEnemy(agent);
	}
	
	/// <summary>
	/// Shows the bat UI, then ensures a model for the stored BatNum, replacing an unset -1 with 4
	/// in the store data. An existing model is reused when the number in its name matches.
	/// Otherwise it is destroyed and rebuilt on the right hand.
	/// </summary>
	public void ShowBat()
	{
		MonoInstance<UIPlaying>.Instance.ShowBat();
		if(Bat == null)
		{
			if(AppManager.Instance.StoreManager.gameData.BatNum == -1)
				AppManager.Instance.StoreManager.gameData.BatNum = 4;
			Bat = (GameObject)Instantiate(Resources.Load("DressUp/Bat/Bat" + AppManager.Instance.StoreManager.gameData.BatNum));
			Bat.transform.parent = TransformRightHand.transform;
			Bat.transform.localPosition = Vector3.zero;
			Bat.transform.localRotation = Quaternion.identity;
		}
		else
		{
			if(Utils.GetStrNum(Bat.name) == AppManager.Instance.StoreManager.gameData.BatNum)
			{
				Bat.SetActiveRecursively(true);
			}
			else
			{
				Destroy (Bat);
				Bat = (GameObject)Instantiate(Resources.Load("DressUp/Bat/Bat" + AppManager.Instance.StoreManager.gameData.BatNum));
				Bat.transform.parent = TransformRightHand.transform;
				Bat.transform.localPosition = Vector3.zero;
				Bat.transform.localRotation = Quaternion.identity;
			}
		}
	}
	
	/// <summary>
	/// Same pattern as ShowBat, on the left hand with SlingNum. The sling UI is skipped in Sling
	/// mode.
	/// </summary>
	public void ShowSling()
	{
		if(AppManager.Instance.ModeManager.ModeType != E_GameMode.Sling)
			MonoInstance<UIPlaying>.Instance.ShowUseSling();
		if(Sling == null)
		{
			if(AppManager.Instance.StoreManager.gameData.SlingNum == -1)
				AppManager.Instance.StoreManager.gameData.SlingNum = 4;
			Sling = (GameObject)Instantiate(Resources.Load("DressUp/Sling/Sling" + AppManager.Instance.StoreManager.gameData.SlingNum));
			Sling.transform.parent = TransformLeftHand.transform;
			Sling.transform.localPosition = Vector3.zero;
			Sling.transform.localRotation = Quaternion.identity;
		}
		else
		{
			if(Utils.GetStrNum(Sling.name) == AppManager.Instance.StoreManager.gameData.SlingNum)
			{
				Sling.SetActiveRecursively(true);
			}
			else
			{
				Destroy (Sling);
				Sling = (GameObject)Instantiate(Resources.Load("DressUp/Sling/Sling" + AppManager.Instance.StoreManager.gameData.SlingNum));
				Sling.transform.parent = TransformLeftHand.transform;
				Sling.transform.localPosition = Vector3.zero;
				Sling.transform.localRotation = Quaternion.identity;
			}
		}
	}
	
	/// <summary>
	/// Instantiates the _L glove for the left hand and the _R glove for the right, both for the
	/// stored GlovesNum.
	/// </summary>
	void LoadGloves()
	{
		GlovesL = (GameObject)Instantiate(Resources.Load("DressUp/Gloves/Gloves" + AppManager.Instance.StoreManager.gameData.GlovesNum + "_L"));
		GlovesL.transform.parent = TransformLeftHand.transform;
		GlovesL.transform.localPosition = Vector3.zero;
		GlovesL.transform.localRotation = Quaternion.identity;
		
		GlovesR = (GameObject)Instantiate(Resources.Load("DressUp/Gloves/Gloves" + AppManager.Instance.StoreManager.gameData.GlovesNum + "_R"));
		GlovesR.transform.parent = TransformRightHand.transform;
		GlovesR.transform.localPosition = Vector3.zero;
		GlovesR.transform.localRotation = Quaternion.identity;
	}
	
	/// <summary>
	/// isFirst, used from Start, and Tutorial mode skip the boxing UI. With no model and GlovesNum
	/// -1, nothing loads. Otherwise both gloves are reused when the left one's number matches, or
	/// both are rebuilt.
	/// </summary>
	public void ShowGloves(bool isFirst = false)
	{
		if(!isFirst && AppManager.Instance.ModeManager.ModeType != E_GameMode.Tutorial)
			MonoInstance<UIPlaying>.Instance.ShowBoxing();
		if(GlovesL == null)
		{
			if(AppManager.Instance.StoreManager.gameData.GlovesNum == -1)
				return;
			LoadGloves();
		}
		else
		{
			if(Utils.GetStrNum(GlovesL.name) == AppManager.Instance.StoreManager.gameData.GlovesNum)
			{
				GlovesL.SetActiveRecursively(true);
				GlovesR.SetActiveRecursively(true);
			}
			else
			{
				Destroy (GlovesL);
				Destroy (GlovesR);
				LoadGloves();
			}
		}
	}

	/// <summary>
	/// State for GetDamage's window on hits to the player: hatDistance is the latest GetHatDistance
	/// value, and attackTime is the level time the current window ends.
	/// </summary>
	int hatDistance;
	float attackTime;
	/// <summary>
	/// Attaches the stored hat to the head bone. A HatNum of -1 means no hat: nothing loads, and an
	/// existing hat of another number is destroyed without a replacement.
	/// </summary>
	public void ShowHat()
	{
		if(Hat == null)
		{
			if(AppManager.Instance.StoreManager.gameData.HatNum == -1)
				return;
			Hat = (GameObject)Instantiate(Resources.Load("DressUp/Hat/Hat" + AppManager.Instance.StoreManager.gameData.HatNum));
			Hat.transform.parent = TransformHead.transform;
			Hat.transform.localPosition = Vector3.zero;
			Hat.transform.localRotation = Quaternion.identity;
		}
		else
		{
			if(Utils.GetStrNum(Hat.name) == AppManager.Instance.StoreManager.gameData.HatNum)
			{
				Hat.SetActiveRecursively(true);
			}
			else
			{
				Destroy (Hat);
				if(AppManager.Instance.StoreManager.gameData.HatNum != -1)
				{
					Hat = (GameObject)Instantiate(Resources.Load("DressUp/Hat/Hat" + AppManager.Instance.StoreManager.gameData.HatNum));
					Hat.transform.parent = TransformHead.transform;
					Hat.transform.localPosition = Vector3.zero;
					Hat.transform.localRotation = Quaternion.identity;
				}
			}
		}
	}
	
	/// <summary>
	/// Raycast result filled by Activate when snapping to the ground.
	/// </summary>
	RaycastHit hit;
	bool isPlayerKill;
	
	public void Test()
	{
		print("sssssxxxxx");
	}
}
