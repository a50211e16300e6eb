using UnityEngine;
using System.Text.RegularExpressions;

/// <summary>
/// Small lookups shared by the game: numbers in object names, the group and sex of an enemy type,
/// and directions relative to a forward vector.
/// </summary>
public class Utils
{
	/// <summary>
	/// The digits of a name read as one number, e.g. "Main3" gives 3 and "Bat2(Clone)" gives 2.
	/// </summary>
	public static int GetStrNum(string name)
	{
		return int.Parse(Regex.Replace(name, "[^0-9]+", string.Empty));
	}

	/// <summary>
	/// 1-based side mission number from a side group and the number within it. GlobeData.SideStepNum
	/// holds where each group ends: group 1 holds 1-5, group 2 6-10, group 3 11-14, group 4 15-18.
	/// </summary>
	public static int GetSideNum(int group, int num)
	{
		if (group <= 1)
		{
			return num;
		}
		return GlobeData.SideStepNum[group - 2] + num;
	}

	public static E_GroupType GetGroupType(E_EnemyType type)
	{
		switch (type)
		{
		case E_EnemyType.SmartBoy:
		case E_EnemyType.SmartGirl:
			return E_GroupType.Nerds;
		case E_EnemyType.BullyBoy:
		case E_EnemyType.BullyGirl:
		case E_EnemyType.BullyBoss:
			return E_GroupType.Bullies;
		case E_EnemyType.SportBoy:
		case E_EnemyType.SportGirl:
		case E_EnemyType.SportBoss:
			return E_GroupType.Jocks;
		case E_EnemyType.RichBoy:
		case E_EnemyType.RichGirl:
		case E_EnemyType.RichBoss:
			return E_GroupType.Preppies;
		default:
			return E_GroupType.Security;
		}
	}

	/// <summary>
	/// A group's attitude from its respect, in the bands RepuItem shows: below 0 hate, below 500
	/// normal, below 1000 friendly, below 5000 respect, from 5000 worship.
	/// </summary>
	public static E_GroupLevel GetGroupLevel(int repu)
	{
		if (repu < 0)
		{
			return E_GroupLevel.Hate;
		}
		if (repu < 500)
		{
			return E_GroupLevel.Normal;
		}
		if (repu < 1000)
		{
			return E_GroupLevel.Frendly;
		}
		if (repu < 5000)
		{
			return E_GroupLevel.Repect;
		}
		return E_GroupLevel.Worship;
	}

	/// <summary>
	/// False for the girls and the teacher; the boys, the bosses and the police are male.
	/// </summary>
	public static bool IsBoy(E_EnemyType type)
	{
		switch (type)
		{
		case E_EnemyType.SmartGirl:
		case E_EnemyType.RichGirl:
		case E_EnemyType.BullyGirl:
		case E_EnemyType.SportGirl:
		case E_EnemyType.Teacher:
			return false;
		default:
			return true;
		}
	}

	public static bool IsBoss(E_EnemyType type)
	{
		return type == E_EnemyType.RichBoss || type == E_EnemyType.BullyBoss || type == E_EnemyType.SportBoss;
	}

	/// <summary>
	/// True when dir points into the half space in front of forward.
	/// </summary>
	public static bool isForward(Vector3 forward, Vector3 dir)
	{
		return Vector3.Angle(forward, dir) < 90f;
	}

	/// <summary>
	/// True when dir lies to the right of forward, seen from above.
	/// </summary>
	public static bool isRight(Vector3 forward, Vector3 dir)
	{
		return Vector3.Cross(forward, dir).y > 0f;
	}
}
