/*
 * Builds its dialog UI from child objects by path in Awake, so Awake must run before any show
 * call, and shows NPC speech in two alternating panels, Talk0 and Talk1, plus a floating bubble.
 * Each talk call hides the other panel, fills the current one, then flips nowNum, so consecutive
 * lines alternate panels. Each panel holds eight NPC portraits, stored as NpcObj 0 to 7 and 8 to
 * 15.
 */
using System;
using UnityEngine;

public class TalkMenu : MonoBehaviour
{
	[NonSerialized]
	public GameObject[] TalkObj;

	[NonSerialized]
	public GameObject[] NpcObj;

	public UILabel[] labelInfo;

	public UILabel[] labelName;

	[NonSerialized]
	public int nowNum;

	[NonSerialized]
	public GameObject BubbleTalk;

	public UILabel labelNpc;

	[NonSerialized]
	public GameObject bg;

	private void Awake()
	{
		// The label arrays are replaced here too, so anything assigned to them in the inspector is
		// overwritten by the child lookups.
		this.TalkObj = new GameObject[2];
		this.NpcObj = new GameObject[16];
		this.labelInfo = new UILabel[2];
		this.labelName = new UILabel[2];
		for (int i = 0; i < 2; i++)
		{
			this.TalkObj[i] = base.transform.Find("Talk" + i).gameObject;
			this.labelInfo[i] = base.transform.Find("Talk" + i + "/LabelInfo").GetComponent<UILabel>();
			this.labelName[i] = base.transform.Find("Talk" + i + "/LabelName").GetComponent<UILabel>();
		}
		this.BubbleTalk = base.transform.Find("Talk2").gameObject;
		this.labelNpc = base.transform.Find("Talk2/Label").GetComponent<UILabel>();
		// Index j maps to Talk0 portraits for 0 to 7 and to Talk1 for 8 to 15, so Npc3 of Talk1 is
		// NpcObj[11].
		for (int j = 0; j < 16; j++)
		{
			if (j < 8)
			{
				this.NpcObj[j] = base.transform.Find("Talk0/bg/Npc" + j).gameObject;
			}
			else
			{
				this.NpcObj[j] = base.transform.Find("Talk1/bg/Npc" + (j - 8)).gameObject;
			}
		}
		this.bg = base.transform.Find("bg").gameObject;
	}

	/// <summary>
	/// Hides the panel not in use. One raised to -90 by a previous isUp call is reset to -170, so
	/// only the current call decides its height.
	/// </summary>
	private void HideOtherPanel()
	{
		// nowNum is 0 or 1, so XOR with 1 picks the other panel.
		int otherPanel = this.nowNum ^ 1;
		this.TalkObj[otherPanel].SetActiveRecursively(false);
		if (this.TalkObj[otherPanel].transform.localPosition.y == -90f)
		{
			this.TalkObj[otherPanel].transform.localPosition = new Vector3(0f, -170f, 0f);
		}
	}

	public void ShowTutorialTalk(string text, bool isUp = false)
	{
		// Tutorial lines always show speaker 4's portrait and name.
		int npcId = 4;
		HideOtherPanel();
		// Activating the panel recursively turns on all eight portraits, so the loop below only
		// has to hide the ones that are not speaking.
		this.TalkObj[this.nowNum].SetActiveRecursively(true);
		if (isUp)
		{
			this.TalkObj[this.nowNum].transform.localPosition = new Vector3(0f, -90f, 0f);
		}
		for (int i = 0; i < 8; i++)
		{
			if (this.nowNum == 1)
			{
				if (npcId != i)
				{
					this.NpcObj[i + 8].SetActiveRecursively(false);
				}
			}
			else if (npcId != i)
			{
				this.NpcObj[i].SetActiveRecursively(false);
			}
		}
		this.labelInfo[this.nowNum].text = text;
		this.labelName[this.nowNum].text = GlobeData.TalkNpcName[4];
		this.nowNum ^= 1;
	}

	public void ShowTalk(int id, string text)
	{
		HideOtherPanel();
		this.TalkObj[this.nowNum].SetActiveRecursively(true);
		this.bg.SetActiveRecursively(true);
		for (int i = 0; i < 8; i++)
		{
			if (this.nowNum == 1)
			{
				if (id != i)
				{
					this.NpcObj[i + 8].SetActiveRecursively(false);
				}
			}
			else if (id != i)
			{
				this.NpcObj[i].SetActiveRecursively(false);
			}
		}
		// Text is first laid out at size 32; if the label ends up taller than 64 it drops to 24.
		this.labelInfo[this.nowNum].fontSize = 32;
		this.labelInfo[this.nowNum].text = text;
		this.labelName[this.nowNum].text = GlobeData.TalkNpcName[id];
		if (this.labelInfo[this.nowNum].height > 64)
		{
			this.labelInfo[this.nowNum].fontSize = 24;
		}
		this.nowNum ^= 1;
	}

	public void ShowBubbleTalk(Vector3 pos, string text)
	{
		// Projects the world position through the main camera to screen space, then back through
		// the UI camera, and places the bubble 50 right and 70 up from that point with z set to 0.
		Vector3 screenPos = Camera.main.WorldToScreenPoint(pos);
		Vector3 bubblePos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
		bubblePos.z = 0f;
		bubblePos.y += 70f;
		bubblePos.x += 50f;
		this.BubbleTalk.transform.localPosition = bubblePos;
		this.labelNpc.text = text;
		this.BubbleTalk.SetActiveRecursively(true);
	}

	public void HideTalk()
	{
		// Hides both panels and the background; the bubble is left as it is.
		this.TalkObj[0].SetActiveRecursively(false);
		this.TalkObj[1].SetActiveRecursively(false);
		this.bg.SetActiveRecursively(false);
	}
}
