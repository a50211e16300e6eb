/*
 * Fills and runs an upgrade dialog for one inventory item. Set must run first. It finds the star,
 * bar and label children, shows only this item's image, and shows the currency icon and price for
 * the next level. It then draws current and next-level stars, labels and sizes three stat bars,
 * and lays hats out differently. BuyAction asks AppManager to upgrade the stored index; success
 * closes the dialog and runs the caller's action, and failure just closes it.
 */
using UnityEngine;

using System;

public class DialogUpgrade : UIDialog
{
	public GameObject[] Img;
	private GameObject[] StarYes;
	private GameObject[] StarNo;
	public GameObject StarRoot;
	public UISprite[] spriteProp;
	public GameObject spriteM;
	public GameObject spriteG;
	public UILabel labelNum;
	public GameObject buttonRoot;

	private UILabel[] LabelPropName;

	/// <summary>
	/// Bar scale: a stat of PropMax draws PropLen wide, so each point is 20 units.
	/// </summary>
	private int PropLen = 200;
	private int PropMax = 10;
	private int PropH = 10;

	private UISprite[] spriteGreen;

	private int index;
	private Action _YesAction;

	private Vector3 pos;


	public void BuyAction()
	{
		// When ProposeClick returns false the purchase is not attempted.
		if (!ShellManager.Instance.ProposeClick (null))
		{
			return;
		}
		AppManager.Instance.UpgradeInventory (index, YesAction, NoAction);
	}

	private void NoAction()
	{
		Close ();
	}
	
	private void YesAction()
	{
		Close ();
		if (_YesAction != null)
		{
			_YesAction ();
		}
	}

	public void Set(int index, E_InventoryType Type, Action action)
	{
		this.index = index;
		_YesAction = action;

		// Stars 0 to 2 show the current level and stars 3 to 5 the level after the upgrade.
		StarNo = new GameObject[6];
		StarYes = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			StarNo[i] = StarRoot.transform.Find("No/Star" + i).gameObject;
			StarYes[i] = StarRoot.transform.Find("Yes/Star" + i).gameObject;
		}

		LabelPropName = new UILabel[3];
		spriteGreen = new UISprite[3];
		for (int i = 0; i < 3; i++)
		{
			spriteGreen[i] = spriteProp[i].transform.Find("Add").GetComponent<UISprite> ();
			LabelPropName[i] = spriteProp[i].transform.Find("Label").GetComponent<UILabel>();
		}

		// Img needs GlobeData.WeaponNumLen entries.
		for (int i = 0; i < GlobeData.WeaponNumLen; i++)
		{
			if (i != index)
				Img[i].SetActiveRecursively(false);
		}

		int maxLevel = AppManager.Instance.StorageManager.GetInventoryUpgardeMaxLevel (index);
		int level = AppManager.Instance.StoreManager.gameData.WeaponLevel [index];

		// Upgrade type 0 keeps spriteM and hides spriteG; any other type does the reverse.
		if (AppManager.Instance.StorageManager.GetInventoryUpgradeType (index,level + 1) == 0)
		{
			spriteG.SetActiveRecursively (false);
		}
		else
		{
			spriteM.SetActiveRecursively (false);
		}

		labelNum.text = AppManager.Instance.StorageManager.GetInventoryUpgradePrice (index, level + 1).ToString ();

		// Current stars are right-aligned: maxLevel 2 at level 1 hides slot 0, fills slot 1 and
		// leaves slot 2 empty. maxLevel 1 shows one empty star in slot 2.
		if (maxLevel == 3)
		{
			for (int i = 0; i < 3; i++)
			{
				if (i < level)
				{
					StarYes[i].SetActiveRecursively(true);
					StarNo[i].SetActiveRecursively(false);
				}
				else if (i >= maxLevel)
				{
					StarYes[i].SetActiveRecursively(false);
					StarNo[i].SetActiveRecursively(false);
				}
				else
				{
					StarYes[i].SetActiveRecursively(false);
					StarNo[i].SetActiveRecursively(true);
				}
			}
		}
		else if (maxLevel == 2)
		{
			StarYes[0].SetActiveRecursively(false);
			StarNo[0].SetActiveRecursively(false);

			for (int i = 0; i < 2; i++)
			{
				if (i < level)
				{
					StarYes[i + 1].SetActiveRecursively(true);
					StarNo[i + 1].SetActiveRecursively(false);
				}
				else
				{
					StarYes[i + 1].SetActiveRecursively(false);
					StarNo[i + 1].SetActiveRecursively(true);
				}
			}
		}
		else if (maxLevel == 1)
		{
			for (int i = 0; i < 2; i++)
			{
				StarYes[i].SetActiveRecursively(false);
				StarNo[i].SetActiveRecursively(false);
			}

			StarYes[2].SetActiveRecursively(false);
			StarNo[2].SetActiveRecursively(true);
		}

		// level is now the upgraded level; for maxLevel 3 at level 1, slots 3 and 4 fill and slot
		// 5 stays empty.
		level++;
		
		for (int i = 0; i < 3; i++)
		{
			if (i < level)
			{
				StarYes[i + 3].SetActiveRecursively(true);
				StarNo[i + 3].SetActiveRecursively(false);
			}
			else if (i >= maxLevel)
			{
				StarYes[i + 3].SetActiveRecursively(false);
				StarNo[i + 3].SetActiveRecursively(false);
			}
			else
			{
				StarYes[i + 3].SetActiveRecursively(false);
				StarNo[i + 3].SetActiveRecursively(true);
			}
		}

		switch (Type)
		{
		case E_InventoryType.GLOVES:
			LabelPropName[0].text = "ATTACK";
			LabelPropName[1].text = "STUN";
			LabelPropName[2].text = "CRIT";
			break;
		case E_InventoryType.BAT:
			LabelPropName[0].text = "ATTACK";
			LabelPropName[1].text = "PARRY";
			LabelPropName[2].text = "SPEED";
			break;
		case E_InventoryType.SLING:
			LabelPropName[0].text = "ATTACK";
			LabelPropName[1].text = "SPEED";
			LabelPropName[2].text = "CRIT";
			break;
		case E_InventoryType.HAT:
			LabelPropName[0].text = "ATTACK";
			LabelPropName[1].text = "SPEED";
			LabelPropName[2].text = "CRIT";
			break;
		}

		for (int i = 0; i < 3; i++)
		{
			int pro = 0;
			int proM = 0;
			pro = AppManager.Instance.StorageManager.GetInventoryPro(index, i);
			proM = AppManager.Instance.StorageManager.GetInventoryNextPro(index, i);
			// Stat 3 gives 3*200/10 = 60; a width below 4 is raised to 4, so a zero stat still
			// shows.
			int proX = pro * PropLen / PropMax;
			if (proX < 4)
			{
				proX = 4;
			}
			spriteProp[i].SetDimensions(proX,PropH);
			// Green bar starts at the current bar's end and spans the gain: stat 3 to 5 gives
			// width 40 at x 60. With no gain it is hidden.
			if(proM > pro)
			{
				int proN = (proM - pro) * PropLen / PropMax;
				spriteGreen[i].SetDimensions(proN,PropH);
				spriteGreen[i].transform.localPosition = new Vector3(proX,0,0);
			}
			else
			{
				spriteGreen[i].gameObject.SetActiveRecursively(false);
			}
		}

		switch (Type)
		{
		case E_InventoryType.GLOVES:
			break;
		case E_InventoryType.BAT:
			break;
		case E_InventoryType.SLING:
			break;
		case E_InventoryType.HAT:
			// Hats show no stat bars: the stars and image move and each bar's parent is hidden.
			pos.x = 80;
			pos.y = 10;
			pos.z = 0;
			StarRoot.transform.parent.transform.localPosition = pos;
			pos.x = -155;
			Img [0].transform.parent.transform.localPosition = pos;
			for (int i = 0; i < 3; i++)
			{
				spriteProp[i].transform.parent.gameObject.SetActiveRecursively(false);
			}
			break;
		}
	}
}
