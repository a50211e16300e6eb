/*
 * Draws the sling's band as a three-point line every frame. While the owner's current weapon isn't
 * the sling, all three points sit at the origin and the cached anchors are dropped. Otherwise the
 * band runs from the sling's p0 child to its p1 child. Its middle point follows the right finger
 * while IsSlingLine is set, or the p2 child at rest.
 */
using UnityEngine;

public class SlingLine : MonoBehaviour {

	private AgentHuman Owner;

	private LineRenderer Line;

	private Transform p0;
	private Transform p1;
	private Transform p2;
	// Use this for initialization
	void Start () {
		// Owner is read once in Start, so Player.Instance must already have an owner by then.
		Owner = Player.Instance.Owner;
		
		Line = this.GetComponent<LineRenderer>();
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Owner.WeaponsComponent.CurrentWeapon != E_WeaponType.Sling)
		{
			Line.SetPosition(0, Vector3.zero);
			Line.SetPosition(1, Vector3.zero);
			Line.SetPosition(2, Vector3.zero);
			
			p0 = null;
			p1 = null;
			p2 = null;
		}
		else  if (Owner.BlackBoard.IsSlingLine)
		{
			Line.SetPosition(0, this.GetPos(0));
			Line.SetPosition(1, Owner.TransformRightFinger.transform.position);
			Line.SetPosition(2, this.GetPos(1));
		}
		else
		{
			Line.SetPosition(0, this.GetPos(0));
			Line.SetPosition(1, this.GetPos(2));
			Line.SetPosition(2, this.GetPos(1));
		}
			
	}
	
	private Vector3 GetPos(int index)
	{
		// p0 is looked up once and cached until the weapon changes; p1 and p2 are searched for on
		// every call.
		if (index == 0)
		{
			if (p0 == null)
			{
				if (Owner.Sling.transform.FindChild("p0") != null)
				{
					p0 = Owner.Sling.transform.FindChild("p0");
				}
				else
				{
					print ("wrong)");
				}
			}
			return p0.transform.position;
		}
		else if (index == 1)
		{
			if (Owner.Sling.transform.FindChild("p1") != null)
			{
				p1 = Owner.Sling.transform.FindChild("p1");
			}
			else
			{
				print ("wrong)");
			}
			return p1.transform.position;
		}
		else if (index == 2)
		{
			if (Owner.Sling.transform.FindChild("p2") != null)
			{
				p2 = Owner.Sling.transform.FindChild("p2");
			}
			else
			{
				print ("wrong)");
			}	
			return p2.transform.position;
		}
		
		return Vector3.zero;
	}
}
