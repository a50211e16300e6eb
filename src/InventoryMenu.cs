/*
 * Shows one equipment category, chosen by Type, with a slot list on the right and the selected
 * item's image, stars, stats and buttons on the left. OnEnter sets startNum, CurrentAllLen and
 * equipNum for the category. UpdateSelect then redraws everything from selectNum, so it has to run
 * after them. Slots are local indexes; selectNum + startNum is the global index into WeaponFlag,
 * WeaponLevel, LeftImgArry and the storage lookups. The buy, equip and upgrade paths write
 * gameData and redraw through UpdateSelect.
 */
using UnityEngine;

public class InventoryMenu : ShellMenu {
	
	// background obj
	public GameObject bg;
	
	/// <summary>
	/// Set before OnEnter, because OnEnter branches on it to choose the category.
	/// </summary>
	public E_InventoryType Type;
	
	/// <summary>
	/// Indexed by global item index, so it needs at least GlobeData.WeaponNumLen entries.
	/// </summary>
	public GameObject[] LeftImgArry;
	
	/// <summary>
	/// Also indexed globally; OnEnter hides all entries and UpdateSelect re-shows only the current
	/// category's.
	/// </summary>
	public GameObject[] RightImgArry;
	
	/// <summary>
	/// Slot backgrounds indexed by local slot; the Select marker is moved onto the selected one.
	/// </summary>
	public GameObject[] RightBg;
	
	public GameObject[] RightInfo;
	
	/// <summary>
	/// Shown only when slot 0 of the list is neither owned nor SOFT or HARD priced.
	/// </summary>
	public GameObject LockObj;
	
	
	
	
	// left show state
	
	private UILabel[] labelPrice;
	
	private GameObject[] spriteMoney;
	
	private GameObject[] spriteGem;
	
	private UILabel[] labelInfo;
	
	
	// check bubble
	
	private UILabel[] labelButtonNum;
	
	private GameObject[] labelButtonBg;
	
	private GameObject[] spriteButtonG;
	
	private GameObject[] spriteButtonM;
	
	private UILabel labelButtonInfo;

	public UISprite[] spriteRed;
	
	public UISprite[] spriteGreen;
	
	public GameObject Select;
	
	public UILabel LabelName;
	
	public UILabel labelDes;
	
	public UILabel labelDesHat;
	
	public UILabel[] labelProName;
	
	public UISprite[] spritePro;
	
	public GameObject[] Button;
	
	public GameObject[] StarYes;
	
	public GameObject[] StarNo;
	
	
	private bool isInit;
	
	/// <summary>
	/// Local slot index of the selected item.
	/// </summary>
	private int selectNum;
	
	/// <summary>
	/// Global index of the category's first item.
	/// </summary>
	private int startNum;
	
	/// <summary>
	/// Slot count of the category: 5 for gloves and hat, 6 for bat and sling.
	/// </summary>
	private int CurrentAllLen;
	
	/// <summary>
	/// Local slot of the equipped item, or -1 when nothing is equipped.
	/// </summary>
	private int equipNum;
	
	/// <summary>
	/// Stat bar scale: a stat value v draws v * PropLen / PropMax pixels, so 20 pixels per point.
	/// </summary>
	private int PropLen = 200;

	private int PropMax = 10;
	
	/// <summary>
	/// Bar height; the minimum bar width is PropH * 2 / 5 = 4 in integer math.
	/// </summary>
	private int PropH = 10;
	
	/// <summary>
	/// -1 for no tutorial, 1 for the bat tutorial, 2 for the sling tutorial; OnExit reads it to
	/// mark the tutorial done.
	/// </summary>
	private int tutorialId;

	/// <summary>
	/// isInit makes later calls run only base.Init. RightInfo and RightBg need six entries, Button
	/// two, spritePro three.
	/// </summary>
	public override void Init () {
		base.Init();
		if (isInit) {
			return;
		}
		isInit = true;
		
		// left show state
		int slotCount = 6;
		labelPrice = new UILabel[slotCount];
		spriteGem = new GameObject[slotCount];
		spriteMoney = new GameObject[slotCount];
		labelInfo = new UILabel[slotCount];
		for (int i = 0; i < slotCount; ++i) {
			labelPrice[i] = RightInfo[i].transform.Find("LabelNum").gameObject.GetComponent<UILabel>();
			labelInfo[i] = RightInfo[i].transform.Find("LabelInfo").gameObject.GetComponent<UILabel>();
			spriteMoney[i] = RightInfo[i].transform.Find("SpriteM").gameObject;
			spriteGem[i] = RightInfo[i].transform.Find("SpriteG").gameObject;
		}
		
		for (int i = 0; i < slotCount; ++i) {
			// Each slot background calls SelectClick with its own slot index.
			RightBg[i].GetComponent<InventoryItem>().Set(i, SelectClick);
		}
		
		labelButtonNum = new UILabel[2];
		labelButtonBg = new GameObject[2];
		spriteButtonG = new GameObject[2];
		spriteButtonM = new GameObject[2];
		for (int i = 0; i < 2; ++i) {
			labelButtonNum[i] = Button[i].transform.Find("LabelNum").gameObject.GetComponent<UILabel>();
			labelButtonBg[i] = Button[i].transform.Find("LabelBg").gameObject;
			spriteButtonG[i] = Button[i].transform.Find("SpriteG").gameObject;
			spriteButtonM[i] = Button[i].transform.Find("SpriteM").gameObject;
		}
		// Only the second button has an info label; UpdateSelect writes EQIUP, EQIUPED or View
		// Collect into it.
		labelButtonInfo = Button[1].transform.Find("LabelInfo").GetComponent<UILabel>();
		
		
		
		
		// check bubble
		spriteRed = new UISprite[3];
		// Both arrays are rebuilt from the Reduce and Add children of the three stat bars, so
		// Inspector values are replaced.
		spriteGreen = new UISprite[3];
		for (int i = 0; i < 3; ++i) {
			spriteRed[i] = spritePro[i].transform.Find("Reduce").GetComponent<UISprite>();
			spriteGreen[i] = spritePro[i].transform.Find("Add").GetComponent<UISprite>();
		}
	}
	
	/// <summary>
	/// Clicking the already selected slot does nothing.
	/// </summary>
	void SelectClick (int slot) {
		if (slot == selectNum) {
			return;
		}
		
		// For BAT, GLOVES and SLING, an unowned slot 0 cannot be selected; HAT has no such rule.
		if (slot == 0 && !AppManager.Instance.StoreManager.gameData.WeaponFlag[startNum]) {
			if (Type == E_InventoryType.BAT || Type == E_InventoryType.GLOVES || Type == E_InventoryType.SLING) {
				return;
			}
		}
		selectNum = slot;
		UpdateSelect();
	}
	
	/// <summary>
	/// Redraws the left panel and the slot list for the current selection.
	/// </summary>
	public override void Refresh () {
		base.Refresh();
		UpdateSelect();
	}

	public override void OnEnter () {
		base.OnEnter();
		if (!isInit) {
			Init();
		}
		bg.SetActiveRecursively(true);
		
		// clear
		for (int i = 0; i < GlobeData.WeaponNumLen; ++i) {
			// Every category's slot images are hidden, and UpdateSelect then shows only this
			// category's.
			RightImgArry[i].SetActiveRecursively(false);
		}

		// The stat labels are named only for weapon types; for HAT the stat rows are hidden in the
		// next switch.
		switch (Type) {
			case E_InventoryType.GLOVES:
				headerIndex = 0;
				startNum = GlobeData.GlovesStartNum;
				CurrentAllLen = 5;
				equipNum = AppManager.Instance.StoreManager.gameData.GlovesNum;
				
				labelProName[0].text = "ATTACK";
				labelProName[1].text = "STUN";
				labelProName[2].text = "CRIT";
				break;
			case E_InventoryType.BAT:
				headerIndex = 1;
				startNum = GlobeData.BatStartNum;
				CurrentAllLen = 6;
				equipNum = AppManager.Instance.StoreManager.gameData.BatNum;
				
				labelProName[0].text = "ATTACK";
				labelProName[1].text = "PARRY";
				labelProName[2].text = "SPEED";
				break;
			
			case E_InventoryType.SLING:
				headerIndex = 2;
				startNum = GlobeData.SlingStartNum;
				CurrentAllLen = 6;
				equipNum = AppManager.Instance.StoreManager.gameData.SlingNum;
				
				labelProName[0].text = "ATTACK";
				labelProName[1].text = "SPEED";
				labelProName[2].text = "CRIT";
				break;
			case E_InventoryType.HAT:
				headerIndex = 3;
				startNum = GlobeData.HatStartNum;
				CurrentAllLen = 5;
				equipNum = AppManager.Instance.StoreManager.gameData.HatNum;
				break;
		}
		// left and right
		switch (Type) {
			case E_InventoryType.GLOVES:
			case E_InventoryType.SLING:
			case E_InventoryType.BAT:
				labelDes.gameObject.SetActiveRecursively(true);
				labelDesHat.gameObject.SetActiveRecursively(false);
				for(int i = 0; i < 3; ++i) {
					labelProName[i].transform.parent.gameObject.SetActiveRecursively(true);
				}
				break;
			case E_InventoryType.HAT:
				labelDes.gameObject.SetActiveRecursively(false);
				labelDesHat.gameObject.SetActiveRecursively(true);
				for(int i = 0; i < 3; ++i) {
					labelProName[i].transform.parent.gameObject.SetActiveRecursively(false);
				}
				break;
		}
		
		// With nothing equipped, the selection starts on slot 0; otherwise it starts on the
		// equipped slot.
		if (equipNum == -1) {
			selectNum = 0;
		} else {
			selectNum = equipNum;
		}
		
		
		// UpdateSelect must follow the switch because it reads startNum, CurrentAllLen and
		// equipNum.
		UpdateSelect();
		
		// Five-slot categories hide the sixth slot.
		if(CurrentAllLen == 5) {
			RightInfo[5].SetActiveRecursively(false);
			RightBg[5].SetActiveRecursively(false);
		}

		tutorialId = -1;
		// The bat tutorial takes priority; the sling tutorial starts only if the bat tutorial is
		// done or bat is locked.
		if(!AppManager.Instance.StoreManager.gameData.TutorialBat && !AppManager.Instance.StoreManager.gameData.LockBat) {
			tutorialId = 1;
			ShellManager.Instance.TutorialMenu.hand[9].SetActiveRecursively(true);
		} else if (!AppManager.Instance.StoreManager.gameData.TutorialSling && !AppManager.Instance.StoreManager.gameData.LockSling) {
			tutorialId = 2;
			ShellManager.Instance.TutorialMenu.hand[10].SetActiveRecursively(true);
		}
		
	}
	
	/// <summary>
	/// Redraws the left panel and the slot list; each step first shows a widget fully, then hides
	/// the parts the current state does not use.
	/// </summary>
	private void UpdateSelect() {
		// clear
		LockObj.SetActiveRecursively(false);
		
		// Hides every category's large image; one is shown again near the end.
		for (int i = 0; i < GlobeData.WeaponNumLen; ++i) {
			LeftImgArry[i].SetActiveRecursively(false);
		}
		// Both buttons are shown with all children, and each branch below hides the pieces it does
		// not need.
		for (int i = 0; i < 2; ++i) {
			Button[i].SetActiveRecursively(true);
		}
		
		// upgrade level pro
		int currentLevel = AppManager.Instance.StoreManager.gameData.WeaponLevel[selectNum + startNum];
		int maxLevel = AppManager.Instance.StorageManager.GetInventoryUpgardeMaxLevel(selectNum + startNum);
		for (int i = 0; i < 3; ++i) {
			if (i < currentLevel) {
				StarYes[i].SetActiveRecursively(true);
				StarNo[i].SetActiveRecursively(false);
			} else if (i >= maxLevel) {
				StarYes[i].SetActiveRecursively(false);
				StarNo[i].SetActiveRecursively(false);
			} else {
				StarYes[i].SetActiveRecursively(false);
				StarNo[i].SetActiveRecursively(true);
			}
		}
		
		
		
		// For an owned item, the left button offers the upgrade to the next level and the right
		// button becomes equip.
		if (AppManager.Instance.StoreManager.gameData.WeaponFlag[selectNum + startNum]) {
			// The next level is used to look up the upgrade's currency type and price.
			int level = AppManager.Instance.StoreManager.gameData.WeaponLevel[selectNum + startNum] + 1;
			int type = AppManager.Instance.StorageManager.GetInventoryUpgradeType(selectNum + startNum, level);
			
			// The right button keeps only its info text.
			spriteButtonG[1].SetActiveRecursively(false);
			spriteButtonM[1].SetActiveRecursively(false);
			labelButtonBg[1].SetActiveRecursively(false);
			labelButtonNum[1].gameObject.SetActiveRecursively(false);
			
			if (selectNum == equipNum) {
				labelButtonInfo.text = "EQIUPED";
			} else {
				labelButtonInfo.text = "EQIUP";
			}
			
			// A type of -1 means no further upgrade, so the upgrade button is hidden.
			if (type != -1) {
				
				// Type 0 hides the G sprite, and any other type hides the M sprite.
				if (type == 0) {
					spriteButtonG[0].SetActiveRecursively(false);
				} else {
					spriteButtonM[0].SetActiveRecursively(false);
				}
				labelButtonNum[0].text = AppManager.Instance.StorageManager.GetInventoryUpgradePrice(selectNum + startNum, level) + "";
				
			} else {
				Button[0].SetActiveRecursively(false);
			}
			
		} else {
			// Not owned: no upgrade. A HARD or SOFT item shows its price; any other type cannot be
			// bought and offers "View Collect" instead.
			Button[0].SetActiveRecursively(false);
			
			// The currency type is read with the global index, the same index used for the price.
			ECurrencyType type = AppManager.Instance.StorageManager.GetInventoryType(selectNum + startNum);
			if (type == ECurrencyType.HARD) {
				spriteButtonG[1].SetActiveRecursively(false);
				labelButtonInfo.gameObject.SetActiveRecursively(false);
				labelButtonNum[1].text = AppManager.Instance.StorageManager.GetInventoryPrice(selectNum + startNum) + "";
			} else if (type == ECurrencyType.SOFT) {
				spriteButtonM[1].SetActiveRecursively(false);
				labelButtonInfo.gameObject.SetActiveRecursively(false);
				labelButtonNum[1].text = AppManager.Instance.StorageManager.GetInventoryPrice(selectNum + startNum) + "";
			} else {
				spriteButtonG[1].SetActiveRecursively(false);
				spriteButtonM[1].SetActiveRecursively(false);
				labelButtonNum[1].gameObject.SetActiveRecursively(false);
				labelButtonBg[1].SetActiveRecursively(false);
				labelButtonInfo.text = "View Collect";
			}
			
		}

		// upgrade check bubble
		for (int i = 0; i < 3; ++i) {
			
			// Both the gain and loss sprites are re-shown each pass before one or both are hidden
			// again.
			spriteRed[i].gameObject.SetActiveRecursively(true);
			spriteGreen[i].gameObject.SetActiveRecursively(true);
			
			// Both values stay 0 when the storage lookups are skipped; with nothing equipped, the
			// baseline is 0.
			int oldValue = 0;
			int newValue = 0;
			
			if (equipNum != -1) {
				oldValue = AppManager.Instance.StorageManager.GetInventoryPro(equipNum + startNum, i);
			}
			newValue = AppManager.Instance.StorageManager.GetInventoryPro(selectNum + startNum, i);
			
			// The base bar shows the equipped stat. For example, a value of 3 gives 3 * 200 / 10 =
			// 60, and a value of 0 is raised to the minimum of 4.
			int oldLen = oldValue * PropLen / PropMax;
			if (oldLen < PropH * 2 / 5) {
				oldLen = PropH * 2 / 5;
			}
			spritePro[i].SetDimensions(oldLen, PropH);
			
			// When the selected item is the equipped one, no difference is shown.
			if(equipNum == selectNum){
				spriteRed[i].gameObject.SetActiveRecursively(false);
				spriteGreen[i].gameObject.SetActiveRecursively(false);
			} else if (newValue > oldValue) {
				spriteRed[i].gameObject.SetActiveRecursively(false);
				
				// The green part shows the gain and starts where the base bar ends: old 3 and new
				// 5 give 40 pixels placed at x = 60.
				int newLen = (newValue - oldValue) * PropLen / PropMax;
				spriteGreen[i].SetDimensions(newLen, PropH);
				spriteGreen[i].transform.localPosition = new Vector3(oldLen, 0, 0);
				
			} else if (newValue < oldValue) {
				spriteGreen[i].gameObject.SetActiveRecursively(false);
				// The red part shows the loss, sized and placed the same way at the end of the
				// base bar.
				int newLen = (oldValue - newValue) * PropLen / PropMax;
				spriteRed[i].SetDimensions(newLen, PropH);
				spriteRed[i].transform.localPosition = new Vector3(oldLen, 0, 0);

			} else {
				spriteRed[i].gameObject.SetActiveRecursively(false);
				spriteGreen[i].gameObject.SetActiveRecursively(false);
			}
			
		}
		
		// Hats write their description to a separate label, matching the label OnEnter made
		// visible.
		LabelName.text = AppManager.Instance.StorageManager.GetInventoryName(selectNum + startNum);
		if (Type == E_InventoryType.HAT) {
			labelDesHat.text = AppManager.Instance.StorageManager.GetInventoryDes(selectNum + startNum);
		} else {
			labelDes.text = AppManager.Instance.StorageManager.GetInventoryDes(selectNum + startNum);
		}
		
		// The large image uses the global index, while the Select marker uses the local slot.
		LeftImgArry[selectNum + startNum].SetActiveRecursively(true);
		Select.transform.localPosition = RightBg[selectNum].transform.localPosition;
		
		
		// Each slot shows one of four states: owned (equip text), SOFT price, HARD price, or
		// locked.
		for (int i = 0; i < CurrentAllLen; ++i) {
			RightImgArry[i + startNum].SetActiveRecursively(true);
			
			if (AppManager.Instance.StoreManager.gameData.WeaponFlag[i + startNum]) {
				
				// equipNum is a local slot index, so it is compared with i.
				if (equipNum == i) {
					spriteGem[i].SetActiveRecursively(false);
					spriteMoney[i].SetActiveRecursively(false);
					labelPrice[i].gameObject.SetActiveRecursively(false);
					// The NGUI color tag tints the text of the equipped slot.
					labelInfo[i].text = "[76EE00]EQIUPED[-]";
				} else {
					spriteGem[i].SetActiveRecursively(false);
					spriteMoney[i].SetActiveRecursively(false);
					labelPrice[i].gameObject.SetActiveRecursively(false);
					labelInfo[i].text = "EQIUP";
				}
				labelInfo[i].gameObject.SetActiveRecursively(true);
			}
			else if (AppManager.Instance.StorageManager.GetInventoryType(i + startNum) == ECurrencyType.SOFT) {
				// A SOFT price hides spriteMoney and shows the price number.
				labelInfo[i].gameObject.SetActiveRecursively(false);
				spriteMoney[i].SetActiveRecursively(false);
				labelPrice[i].text = AppManager.Instance.StorageManager.GetInventoryPrice(i + startNum) + "";
			} else if (AppManager.Instance.StorageManager.GetInventoryType(i + startNum) == ECurrencyType.HARD) {
				// A HARD price hides spriteGem and shows the price number.
				labelInfo[i].gameObject.SetActiveRecursively(false);
				spriteGem[i].SetActiveRecursively(false);
				labelPrice[i].text = AppManager.Instance.StorageManager.GetInventoryPrice(i + startNum) + "";
			} else {                    
				// lock
                if(i == 0)
                {
                    // Slot 0 shows the lock overlay in place of its price and info.
                    spriteMoney[i].SetActiveRecursively(false);
                    spriteGem[i].SetActiveRecursively(false);
                    labelPrice[i].gameObject.SetActiveRecursively(false);
                    labelInfo[i].gameObject.SetActiveRecursively(false);
                    LockObj.SetActiveRecursively(true);

                    // For HAT no case matches, so the lock label keeps its earlier text.
                    switch (Type)
                    {
                        case E_InventoryType.GLOVES:
                             LockObj.transform.Find("Label").GetComponent<UILabel>().text = "MISSION HOMEWORK";
                            break;
                        case E_InventoryType.BAT:
                             LockObj.transform.Find("Label").GetComponent<UILabel>().text = "MISSION ESCORT";
                            break;
                        case E_InventoryType.SLING:
                             LockObj.transform.Find("Label").GetComponent<UILabel>().text = "MISSION LAURA";
                            break;
                    }
                }
                else
                {
					// collect
                    spriteMoney[i].SetActiveRecursively(false);
                    spriteGem[i].SetActiveRecursively(false);
                    labelPrice[i].gameObject.SetActiveRecursively(false);
                    // For HAT, colNum stays 0, so the label reads 0/20.
                    int colNum = 0;
                    switch (Type)
                    {
                        case E_InventoryType.GLOVES:
                            colNum = AppManager.Instance.GetCollectWeaponNum(0);
                            break;
                        case E_InventoryType.BAT:
                            colNum = AppManager.Instance.GetCollectWeaponNum(1);
                            break;
                        case E_InventoryType.SLING:
                            colNum = AppManager.Instance.GetCollectWeaponNum(2);
                            break;
                    }
                    // The collection count is shown against a fixed total of 20.
                    labelInfo[i].text = colNum + "/20";
                }
			}
		}
	}
	
	/// <summary>
	/// A tutorial shown in OnEnter is marked done and saved on exit; both hand markers are hidden
	/// whichever one was shown.
	/// </summary>
	public override void OnExit () {
		base.OnExit();
		
		// tutorial
		if(tutorialId != -1) {
			if(tutorialId == 1) {
				AppManager.Instance.StoreManager.gameData.TutorialBat = true;
			} else if (tutorialId == 2) {
				AppManager.Instance.StoreManager.gameData.TutorialSling = true;
			}
			AppManager.Instance.StoreManager.Save();
			ShellManager.Instance.TutorialMenu.hand[9].SetActiveRecursively(false);
			ShellManager.Instance.TutorialMenu.hand[10].SetActiveRecursively(false);
		}
		
		
		bg.SetActiveRecursively(false);
	}
	
	public void LeftButtonClick() {
		// ProposeClick gates the click; the upgrade dialog receives the global index and calls
		// UpgradeInventory.
		if (ShellManager.Instance.ProposeClick()) {
			ShellManager.Instance.ShowDialogUpgrade(selectNum + startNum, Type, UpgradeInventory);
		}
	}
	
	/// <summary>
	/// Buys an unowned item through AppManager with BuyInventory as the callback; otherwise equips
	/// the item.
	/// </summary>
	public void RightButtonClick() {
		if (ShellManager.Instance.ProposeClick()) {
			if (!AppManager.Instance.StoreManager.gameData.WeaponFlag[selectNum + startNum]) {
				// buy
				AppManager.Instance.BuyInventory(selectNum + startNum, BuyInventory);
			} else {
				// equip
				EquipInventory();
			}
		}
	}
	
	// Button Clicks
	private void EquipInventory() {
		// Hats toggle, so clicking the equipped hat sets equipNum to -1. Weapons cannot be
		// unequipped, and re-equipping one returns before saving.
		if (Type == E_InventoryType.HAT) {
			if (equipNum == selectNum) {
				equipNum = -1;
			} else {
				equipNum = selectNum;
			}
		} else {
			if (equipNum == selectNum) {
				return;
			}
			equipNum = selectNum;
		}
		// Stores the local slot index, or -1, in the category's gameData field.
		switch (Type) {
			case E_InventoryType.GLOVES:
				AppManager.Instance.StoreManager.gameData.GlovesNum = equipNum;
				break;
			case E_InventoryType.BAT:
				AppManager.Instance.StoreManager.gameData.BatNum = equipNum;
				break;
			case E_InventoryType.SLING:
				AppManager.Instance.StoreManager.gameData.SlingNum = equipNum;
				break;
			case E_InventoryType.HAT:
				AppManager.Instance.StoreManager.gameData.HatNum = equipNum;
				break;
			
		}
		// Saving before UpdateSelect makes the redraw show the stored choice.
		AppManager.Instance.StoreManager.Save();
		UpdateSelect();
	}
	
	// Callbacks
	private void UpgradeInventory() {
		// After an upgrade the dialog is shown and the upgraded item becomes the equipped one.
		ShellManager.Instance.ShowDialogUpgradeDone(selectNum + startNum);
		equipNum = selectNum;
		switch (Type) {
			case E_InventoryType.GLOVES:
				AppManager.Instance.StoreManager.gameData.GlovesNum = equipNum;
				break;
			case E_InventoryType.BAT:
				AppManager.Instance.StoreManager.gameData.BatNum = equipNum;
				break;
			case E_InventoryType.SLING:
				AppManager.Instance.StoreManager.gameData.SlingNum = equipNum;
				break;
			case E_InventoryType.HAT:
				AppManager.Instance.StoreManager.gameData.HatNum = equipNum;
				break;
			
		}
		UpdateSelect();
		
		
		// The top menu is refreshed after the redraw.
		ShellManager.Instance.TopMenu.Refresh();
	}
	
	private void BuyInventory() {
		// After a purchase, the item is shown as gained and is equipped at once.
		ShellManager.Instance.ShowDialogGetInventory(selectNum + startNum, false);
		
		equipNum = selectNum;
		switch (Type) {
			case E_InventoryType.GLOVES:
				AppManager.Instance.StoreManager.gameData.GlovesNum = equipNum;
				break;
			case E_InventoryType.BAT:
				AppManager.Instance.StoreManager.gameData.BatNum = equipNum;
				break;
			case E_InventoryType.SLING:
				AppManager.Instance.StoreManager.gameData.SlingNum = equipNum;
				break;
			case E_InventoryType.HAT:
				AppManager.Instance.StoreManager.gameData.HatNum = equipNum;
				break;
			
		}
		// The redraw then marks the new slot as owned and equipped.
		UpdateSelect();
		
		ShellManager.Instance.TopMenu.Refresh();
		
	}
}
