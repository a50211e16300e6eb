/*
 * Each frame, turns an arrow and its label to suit the screen edge the object sits on, found by
 * exact local position checks.
 */
using UnityEngine;

public class TargetLabelPicPos : MonoBehaviour
{
	public GameObject label;
	
	private UILabel labelInfo;

	private Vector3 rot;
	private Vector3 pos;

	private int edge;

	/// <summary>
	/// Indexed by edge: 0 at y 400, 1 at y 30, 2 at x 40, 3 at x screen width minus 40, and 4
	/// otherwise.
	/// </summary>
	private int[] arrowAngles = new int[]{180,0,-90,90,0};
	private int[] labelAngles = new int[]{180,0,90,-90,0};

	private void Awake()
	{
		this.labelInfo = label.GetComponent<UILabel>();
	}

	private void Update()
	{	
		if (this.transform.localPosition.y == 400)
		{
			this.edge = 0;
		}
		else if (this.transform.localPosition.y == 30)
		{
			this.edge = 1;
		}
		else if (this.transform.localPosition.x == 40)
		{
			this.edge = 2;
		}
		else if (this.transform.localPosition.x == GlobalDefine.screenRatioWidth - 40)
		{
			this.edge = 3;
		}
		else
		{
			this.edge = 4;
		}

		// Edge 0 gives arrow 90 and label 270; the label angles are mirrored so it stays readable.
		rot.z = arrowAngles[edge] - 90;
		this.transform.localEulerAngles = rot;

		rot.z = labelAngles[edge] + 90;
		this.label.transform.localEulerAngles = rot;
	}

	public void SetLabel(string str)
	{
		if (this.labelInfo != null)
		{
			this.labelInfo.text = str;
		}
	}
}
