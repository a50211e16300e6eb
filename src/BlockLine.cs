/*
 * Serializable holder for a list of BlockDate entries, so Unity can store them.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BlockLine
{
	public List<BlockDate> blockLine;
}
