using UnityEngine;

public class RewardData  {
	//1gem,  2 card,  3 clottherching ,  4 power gloves
	public int type;
	
	/// <summary>
	/// Which item within the type.
	/// </summary>
	public int id;
	
	// for gem & coin
	public int num;
}
