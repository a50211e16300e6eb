/*
 * Shows four class entries, wires each to Select, and selects the first on every entry. Select
 * highlights only the chosen entry and writes its name and description; selectId skips repeated
 * work for the same id and is reset to -1 on exit so the next entry redraws.
 */
using UnityEngine;

public class TaskClassMenu : ShellMenu
{
	public GameObject bg;
	public ClassItem[] classArry;
	public UILabel labelName;
	public UILabel labelDes;
	/// <summary>
	/// -1 means nothing is selected, so Select(0) in OnEnter always runs.
	/// </summary>
	private int selectId = -1;

	public override void Refresh()
	{
		base.Refresh();
	}

	public override void OnEnter()
	{
		base.OnEnter();
		this.bg.SetActiveRecursively(true);
		for (int i = 0; i < 4; i++)
		{
			this.classArry[i].Set(i, this.Select);
		}
		this.Select(0);
	}

	public override void OnExit()
	{
		base.OnExit();
		this.bg.SetActiveRecursively(false);
		this.selectId = -1;
	}

	public void Select(int id)
	{
		if (this.selectId != id)
		{
			this.selectId = id;
			for (int i = 0; i < 4; i++)
			{
				if (i == id)
				{
					this.classArry[i].select.gameObject.SetActiveRecursively(true);
				}
				else
				{
					this.classArry[i].select.gameObject.SetActiveRecursively(false);
				}
			}
			// Ids outside 0 to 3 leave the previous name and description in place.
			switch (id)
			{
			case 0:
				this.labelName.text = "CHEMISTRY";
				this.labelDes.text = "Complete the compound on the right by putting the simple substance on the left via different container before class ends.";
				break;
			case 1:
				this.labelName.text = "BIOLOGY";
				this.labelDes.text = " Eliminate all the squares before class ends.";
				break;
			case 2:
				this.labelName.text = "ENGLISH";
				this.labelDes.text = "Press the correct button as it passes through the box in the middle left of the screen.";
				break;
			case 3:
				this.labelName.text = "BASKETBALL";
				this.labelDes.text = "Shoot balls as many as possible before class ends.";
				break;
			}
		}
	}
}
