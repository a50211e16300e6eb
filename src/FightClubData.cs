using UnityEngine;

/// <summary>
///搏击俱乐部
/// </summary>
public class FightClubData : ModeData
{
	/// <summary>
	/// Slot i holds the enemy whose marker was named i.
	/// </summary>
	public SpawnPointEnemy[] Enmeys;
	public int[] GroupId;
}
