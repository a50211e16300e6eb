using UnityEngine;

/// <summary>
/// An NPC's eyes. Its enemy is the one SetMyEnemy gave, else the player unless they are friends.
/// The enemy is seen within BlackBoard.SightRange and SightFov (the width of the view) when nothing
/// stands between; then it is the VisibleTarget, and the world state says whether the NPC faces it
/// (LookingAtTarget), the enemy faces the NPC (EnemyLookingAtMe) and the NPC is within attack range
/// (AheadOfEnemy). Losing sight leaves an EnemyLost fact. A player it does not fight that comes
/// near and into view may be greeted or provoked.
/// </summary>
public class SensorEyesAI : SensorBase
{
	/// <summary>
	/// Half the angle of the cone in which an agent counts as facing a position.
	/// </summary>
	public const float LookAngle = 20f;
	private const float LostTime = 5f;

	private AgentHuman MyEnemy;
	private bool PlayerNear;

	public SensorEyesAI(AgentHuman owner) : base(owner)
	{
	}

	public void SetMyEnemy(AgentHuman agent)
	{
		MyEnemy = agent;
	}

	public override void Reset()
	{
		MyEnemy = null;
		PlayerNear = false;
	}

	public override void Update()
	{
		BlackBoard bb = Owner.BlackBoard;
		AgentHuman enemy = MyEnemy;
		if (enemy == null && Player.Instance != null && !Owner.IsFriends(Player.Instance.Owner))
			enemy = Player.Instance.Owner;

		bool see = !bb.Stop && enemy != null && enemy.IsAlive && CanSee(enemy);
		if (see)
		{
			bb.VisibleTarget = enemy;
			bb.DirToTarget = enemy.Position - Owner.Position;
			bb.DistanceToTarget = bb.DirToTarget.magnitude;
			bb.DirToTarget.Normalize();
		}
		else if (bb.VisibleTarget != null)
		{
			Fact fact = FactsFactory.Create(E_EventTypes.EnemyLost);
			fact.Agent = bb.VisibleTarget;
			fact.Position = bb.VisibleTarget.Position;
			fact.Delay = 0;
			fact.LiveTime = LostTime;
			Owner.Memory.AddFact(fact);
			bb.VisibleTarget = null;
		}

		WorldState ws = Owner.WorldState;
		ws.SetWSProperty(E_PropKey.SeeEnemy, see);
		ws.SetWSProperty(E_PropKey.LookingAtTarget, see && Owner.IsHumanFoward(enemy.Position, LookAngle));
		ws.SetWSProperty(E_PropKey.EnemyLookingAtMe, see && enemy.IsHumanFoward(Owner.Position, LookAngle));
		ws.SetWSProperty(E_PropKey.AheadOfEnemy, see && bb.DistanceToTarget <= (bb.AttackType == E_AIAttackType.Melee ? ProjectileBoxing.Reach : bb.CombatRange));

		if (!see && MyEnemy == null && Player.Instance != null)
			CheckPlayerNear(Player.Instance.Owner);
	}

	private bool CanSee(AgentHuman enemy)
	{
		BlackBoard bb = Owner.BlackBoard;
		Vector3 eye = Owner.Position + Vector3.up * 1.5f;
		Vector3 dir = enemy.Position + Vector3.up * 1.5f - eye;
		float distance = dir.magnitude;
		if (distance > bb.SightRange || !Owner.IsHumanFoward(enemy.Position, bb.SightFov * 0.5f))
			return false;
		foreach (RaycastHit hit in Physics.RaycastAll(eye, dir, distance))
		{
			// Triggers and the two agents themselves do not block the view.
			if (hit.collider.isTrigger || hit.transform.IsChildOf(Owner.Transform) || hit.transform.IsChildOf(enemy.Transform))
				continue;
			return false;
		}
		return true;
	}

	/// <summary>
	/// Once each time the player comes within melee range in front of it; AgentHuman decides by
	/// group level and chance whether anything follows.
	/// </summary>
	private void CheckPlayerNear(AgentHuman player)
	{
		bool near = player.IsAlive && Vector3.Distance(player.Position, Owner.Position) < Owner.BlackBoard.MeleeRange && Owner.IsHumanFoward(player.Position);
		if (near && !PlayerNear)
		{
			Owner.AddGreetToOther(player);
			Owner.AddProvokeToOther(player);
		}
		PlayerNear = near;
	}
}
