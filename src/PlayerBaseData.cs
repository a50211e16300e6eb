/*
 * Holds the player's scene, position, rotation, health, weapon and sex flag, persisted as JSON
 * through RWData under prefsKey.
 */
using Common.Global;
using UnityEngine;
using System;

public class PlayerBaseData : RWData
{
	public E_SceneType Type;

	public bool IsWoman;

	public MyVector3 PlayerPos = new MyVector3();

	public MyVector3 PlayerRot = new MyVector3();

	public int Heath;

	public E_WeaponType WeaponType;

	public static string prefsKey = "PlayerBaseData";

	/// <summary>
	/// Load returns a bare instance without calling this when nothing is stored.
	/// </summary>
	public void Init()
	{
		WeaponType = E_WeaponType.Boxing;
		PlayerPos.x = -4914;
		PlayerPos.y = 190;
		PlayerPos.z = 1590;
		PlayerRot.x = 0;
		PlayerRot.y = 9000;
		PlayerRot.z = 0;
		Type = E_SceneType.SCHOOL;
		Heath = 100;
		IsWoman = false;
	}
}
