using UnityEngine;

public class TargetLabelPicPos : MonoBehaviour
{
	public GameObject label;
	
	private UILabel labelInfo;

	private Vector3 rot;
	private Vector3 pos;

	private int id;

	private int[] arry0 = new int[]{180,0,-90,90,0};
	private int[] arry1 = new int[]{180,0,90,-90,0};

	private void Awake()
	{
		this.labelInfo = label.GetComponent<UILabel>();
	}

	private void Update()
	{	
		// The edge is read from exact positions: top y=400, bottom y=30, left x=40, right
		// x=width-40. Any other position uses the last entry.
		if (this.transform.localPosition.y == 400)
		{
			this.id = 0;
		}
		else if (this.transform.localPosition.y == 30)
		{
			this.id = 1;
		}
		else if (this.transform.localPosition.x == 40)
		{
			this.id = 2;
		}
		else if (this.transform.localPosition.x == GlobalDefine.screenRatioWidth - 40)
		{
			this.id = 3;
		}
		else
		{
			this.id = 4;
		}

		// Arrow and label turn opposite ways so the text stays readable: at the top the arrow is
		// at 90 and the label at 270.
		rot.z = arry0[id] - 90;
		this.transform.localEulerAngles = rot;

		rot.z = arry1[id] + 90;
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
