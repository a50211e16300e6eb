/*
 * Shows a seven-day daily bonus grid and pays out the current day's reward. Setup hides the
 * platform feature view, builds the seven day cells and hands each one ClaimAction as its
 * callback, then calls UpdateItem. UpdateItem reads the day count from Platform, marks cells as
 * claimed or selected, fills the side panel through UpdateLeft and prepares a RewardData. A click
 * reaches ClaimAction, which acts only on the current day: it advances the count, refreshes the
 * grid and grants rewardData. Setup must run before UpdateItem or ClaimAction, because it creates
 * itemArry.
 */
using UnityEngine;

public class DialogDailyBonus : UIDialog {
	public GameObject parent;
	public GameObject ButtonClose;
	public GameObject dailyItemShort;
	public GameObject dailyItemLong;
	
	/// <summary>
	/// The seven DailyItem components in day order, index 0 to 6; created in Setup.
	/// </summary>
	private DailyItem[] itemArry;
	
	/// <summary>
	/// Day index 0 to 6 after UpdateItem, or -1 when Platform reports no claimable day; ClaimAction
	/// compares clicked ids against it.
	/// </summary>
	private int bonusIndex = 0;
	public GameObject[] leftImg;
	public UILabel[] leftLabel;
	/// <summary>
	/// Stays null until UpdateItem runs with a claimable day; ClaimAction passes it to GetReward.
	/// </summary>
	private RewardData rewardData = null;
	
	/// <summary>
	/// Cells are placed by index with 110 spacing: days 0 to 3 on the top row at x 0, 110, 220 and
	/// 330; days 4 and 5 below at x 0 and 110; the long day-6 cell sits alone at (275, -180).
	/// </summary>
	public void Setup()
	{
		Platform.HideFeatureView();
		itemArry = new DailyItem[7];
		for (int i = 0; i < 7; i++)
		{
			GameObject cell = null;
			if (i == 6)
			{
				cell = Instantiate(dailyItemLong) as GameObject;
			}
			else
			{
				cell = Instantiate(dailyItemShort) as GameObject;
			}
			itemArry[i] = cell.GetComponent<DailyItem>();
							
			cell.transform.parent = parent.transform;
			cell.transform.localScale = Vector3.one;
			
			itemArry[i].Set(i, ClaimAction);
			
			int space = 110;
			
			if (i < 4)
			{
				cell.transform.localPosition = new Vector3(i * space, -30, 0);
			}
			else if (i < 6)
			{
				cell.transform.localPosition = new Vector3((i-4) * space, -180, 0);
			}
			else
			{
				cell.transform.localPosition = new Vector3(275, -180, 0);
			}
		}
		
		UpdateItem();
		
		// UpdateButton runs each time the controller reports that the bring-in has completed.
		controller.OnBringInComplete += UpdateButton;

	}
	
	public void CloseAction()
	{
		// The feature view hidden in Setup comes back only when the buy menu is not open.
		if (!ShellManager.Instance.IsBuyMenu())
			Platform.ShowFeatureView();
		Close();
	}
	
	/// <summary>
	/// Index 0 fills the panel from the day-two reward; any other index uses the day-seven reward.
	/// The owned-item flag picks one of two texts and one of four images (0 or 2 for day two, 1 or
	/// 3 for day seven), and the loop leaves exactly that image active.
	/// </summary>
	public void UpdateLeft(int index)
	{
		int leftIndex = 0;
		if (index == 0)
		{
			leftLabel[2].text = "The 2nd day";
			if (AppManager.Instance.StoreManager.gameData.WeaponFlag[GlobeData.HatStartNum])
			{
			  leftLabel[0].text = "GEM";
				leftLabel[1].gameObject.SetActive(false);
				leftLabel[3].text = "Tomorrow you will receive 5 gems";
			  leftIndex = 2;
			}
			else
			{
				leftLabel[0].text = "Clown mask";
				leftLabel[1].text = "All ability +3";
				leftLabel[1].gameObject.SetActive(true);
				leftLabel[3].text = "Tomorrow you will receive Clown mask(hat)";
				leftIndex = 0;
			}
		}
		else
		{
			leftLabel[2].text = "The 7th day";
			if (AppManager.Instance.StoreManager.gameData.WeaponFlag[GlobeData.GlovesStartNum + 2])
			{
			  leftLabel[0].text = "Green Flower";
				leftLabel[1].gameObject.SetActive(false);
				leftLabel[3].text = "Tomorrow you will receive a green flower";
			  leftIndex = 3;
			}
			else
			{
				leftLabel[0].text = "Collars";
				leftLabel[1].text = "Power Gloves";
				leftLabel[1].gameObject.SetActive(true);
				leftLabel[3].text = "Tomorrow you will receive Collars(hat)";
				leftIndex = 1;
			}
		}
		
		for (int i = 0; i < 4; i++)
		{
			if (leftIndex == i)
			{
				leftImg[i].SetActive(true);
			}
			else
			{
				leftImg[i].SetActive(false);
			}
		}
	}
	
	public void UpdateItem()
	{
		bonusIndex = Platform.GetBonusCount();
		
		Debug.Log("---bonus dialog init: " + bonusIndex);
		
		// -1: every cell up to the already-claimed day, taken modulo 7, is checked, and no cell is
		// selected.
		if (bonusIndex == -1)
		{
			int gotIndex = Platform.GetBonusAlreadyGot();
			gotIndex = gotIndex % 7;
			for (int i = 0; i < 7; i++)
			{
				if (i <= gotIndex)
				{
					itemArry[i].Check.SetActiveRecursively(true);
				}
				else
				{
					itemArry[i].Check.SetActiveRecursively(false);
				}
				itemArry[i].Select.SetActiveRecursively(false);
			}
			UpdateLeft(gotIndex);
		}
		else
		{
			// Example: a count of 9 gives day 2, so days 0 and 1 are checked, day 2 is selected,
			// and the reward is type 2, id 0, num 2.
			bonusIndex = bonusIndex % 7;
			UpdateLeft(bonusIndex);
			for (int i = 0; i < 7; i++)
			{
				if (i < bonusIndex)
				{
					itemArry[i].Check.SetActiveRecursively(true);
				}
				else if (i == bonusIndex)
				{
					itemArry[i].Select.SetActiveRecursively(true);
				}
			}
			//get the reward info
			rewardData = new RewardData();
			switch (bonusIndex)
			{
			case 0: //100 coins
				rewardData.type = 0;
				rewardData.num = 100;
				break;
			// Days 1 and 6 depend on whether the matching WeaponFlag entry is set; this mirrors
			// the choice UpdateLeft makes for its texts.
			case 1: // 5 gems/ clothing
				if (AppManager.Instance.StoreManager.gameData.WeaponFlag[GlobeData.HatStartNum])
				{
					rewardData.type = 1;
					rewardData.id = 0;
					rewardData.num = 5;
				}
				else
				{
					rewardData.type = 3;
					rewardData.id = 0;
					rewardData.num = 1;
				}
				break;
			case 2: // 2 rare cards
				rewardData.type = 2;
				rewardData.id = 0;
				rewardData.num = 2;
				break;
			case 3: // 200
				rewardData.type = 0;
				rewardData.num = 200;
				break;
			case 4: // 250
				rewardData.type = 0;
				rewardData.num = 250;
				break;
			case 5: // 2 epic cards
				rewardData.type = 2;
				rewardData.id = 1;
				rewardData.num = 2;
				break;
			case 6: // flower /power glove
				if (AppManager.Instance.StoreManager.gameData.WeaponFlag[GlobeData.GlovesStartNum + 2])
				{
					rewardData.type = 2;
					rewardData.id = 8;
					rewardData.num = 1;
				}
				else
				{
					rewardData.type = 4;
					rewardData.id = 2;
					rewardData.num = 1;
				}
				break;
			}
			
		}
	}
	
	public void ClaimAction(int id)
	{
		// Clicks on past, future or already-claimed days do nothing. The analytics value is the
		// 1-based day.
		if (bonusIndex != -1 && bonusIndex == id)
		{
			Platform.FlurryLogEventMap(FlurryTitle.View, FlurryEvent.DailyBonus, (bonusIndex + 1).ToString());
			Platform.SetBonusCount();
			UpdateItem();
	
			//reward the player here///////////
			AppManager.Instance.GetReward(rewardData);
			ShellManager.Instance.TopMenu.Refresh();
		}
	}
	
	private void UpdateButton(ControlStateController control)
	{
		// Disables and then re-enables the close button's collider.
		ButtonClose.GetComponent<BoxCollider>().enabled = false;
		ButtonClose.GetComponent<BoxCollider>().enabled = true;
	}
		
}
