/*
 * Inventory screen for nine stored items, with an equip button for the first two. OnEnter runs
 * Init once, then refreshes names and counts and hides the selection, info and equip widgets.
 * Selecting an item fills the info labels, and DrinkEquip stores the choice in gameData.DrinkNum
 * and saves.
 */
using UnityEngine;

public class InventoryItemMenu : ShellMenu {
	
	public GameObject[] Item;
	
	public GameObject Bg;
	
	public GameObject select;
	
	public GameObject InfoObj;
	
	public GameObject ButtonEquip;
	
	public UILabel labelName;
	
	public UILabel labelInfo;

	private UILabel[] ItemName;
	
	private UILabel[] ItemNum;

	private bool isInit;
	
	private int currentId;
	
	private int tutorialId;

	public override void Init () {
		base.Init();
		isInit = true;
		ItemName = new UILabel[9];
		ItemNum = new UILabel[9];
		for (int i = 0; i < 9; ++i) {
			ItemName[i] = Item[i].transform.Find("LabelName").gameObject.GetComponent<UILabel>();
			ItemNum[i] = Item[i].transform.Find("LabelNum").gameObject.GetComponent<UILabel>();
			// Each row's VMObjItem reports its row index back to SelectAction.
			Item[i].GetComponent<VMObjItem>().Set(i, SelectAction);
		}
	}
	
	public override void Refresh () {
		base.Refresh();
	}

	public override void OnEnter () {
		base.OnEnter();
		// Init sets isInit itself, so the lookups of the nine rows happen only once.
		if (!isInit) {
			Init();
		}
		
		for (int i = 0; i < 9; ++i) {
			ItemName[i].text = AppManager.Instance.StorageManager.GetVMName(i);
			// Counts come from gameData.VMNum by row index, so VMNum needs at least nine entries.
			ItemNum[i].text = "X " + AppManager.Instance.StoreManager.gameData.VMNum[i];
		}
		
		ButtonEquip.SetActiveRecursively(false);
		Bg.SetActiveRecursively(true);
		select.SetActiveRecursively(false);
		InfoObj.SetActiveRecursively(false);
	}

	public override void OnExit () {
		base.OnExit();
		Bg.SetActiveRecursively(false);
	}
	
	public void SelectAction(int id) {
		currentId = id;
		// Only ids 0 and 1 can be equipped; the button label shows whether the id matches
		// DrinkNum.
		if (id < 2) {
			if (id == AppManager.Instance.StoreManager.gameData.DrinkNum) {
				ButtonEquip.transform.Find("Label").gameObject.GetComponent<UILabel>().text = "EQUIPED";
			} else {
				ButtonEquip.transform.Find("Label").gameObject.GetComponent<UILabel>().text = "EQUIP";
			}
			ButtonEquip.SetActiveRecursively(true);
		} else {
			ButtonEquip.SetActiveRecursively(false);
		}
		// The highlight is moved onto the clicked row's local position.
		select.transform.localPosition = Item[id].transform.localPosition;
		select.SetActiveRecursively(true);
		
		InfoObj.SetActiveRecursively(true);
		
		labelName.text = AppManager.Instance.StorageManager.GetVMName(id);
		labelInfo.text = AppManager.Instance.StorageManager.GetVMDes(id);
	}
	
	
	public void DrinkEquip() {
		// currentId is the id from the last SelectAction call, or 0 if none has been made;
		// re-equipping the current item is skipped and does not save.
		if (currentId == AppManager.Instance.StoreManager.gameData.DrinkNum) {
			return;
		}
		ButtonEquip.transform.Find("Label").gameObject.GetComponent<UILabel>().text = "EQUIPED";
		AppManager.Instance.StoreManager.gameData.DrinkNum = currentId;
		AppManager.Instance.StoreManager.Save();
	}
}
