using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Where and how an NPC starts: its type, what it does first (InitState, with PatrolPoints or
/// Route for the way it walks), the idle animation group (InitType) and its starting sight.
/// IsProduce is set while an agent from this point is out; IsAlwaysAlive keeps GameManager from
/// spawning here and the enemy from being returned for distance.
/// </summary>
public class SpawnPointEnemy : SpawnPoint
{
	/// <summary>
	/// None stands where it spawned; Patrol walks PatrolPoints or else Route; Goto walks to its
	/// one patrol point; Run and Sling follow PatrolPoints.
	/// </summary>
	public enum E_InitState
	{
		None,
		Patrol,
		Goto,
		Run,
		Sling,
	}

	public enum E_InitType
	{
		TypeA,
		TypeB,
		TypeC,
		TypeD,
		TypeLeisure,
	}

	public E_EnemyType EnemyType = E_EnemyType.None;
	public E_InitState InitState;
	public E_InitType InitType;
	public List<GameObject> PatrolPoints = new List<GameObject>();
	public PatrolRoute Route;
	// Zero sight, as an agent has when it has noticed nothing.
	public float InitSightFov;
	public float InitSightRange;
	public bool IsAlwaysAlive;

	[System.NonSerialized]
	public bool IsProduce;
	[System.NonSerialized]
	public Vector3 GotoPosition;
}
