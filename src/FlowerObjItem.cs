/*
 * Fills a table row of seven slots, each showing an item's name, price and one of two currency
 * icons, all read from StorageManager. Set must run before any slot field is used, because it
 * builds every array and looks up the child objects by name.
 */
using UnityEngine;

public class FlowerObjItem : UIVTableItem {
	
	public GameObject[] spriteArry;
	
	public GameObject[] select;
	
	private UILabel[] labelName;
	
	private UILabel[] labelNum;
	
	private GameObject[] spriteG;
	
	private GameObject[] spriteM;

	public void Set(){		
		int slotCount = 7;
		// Set replaces both public arrays, so any objects assigned to them in the Inspector are
		// discarded.
		spriteArry = new GameObject[slotCount];
		select = new GameObject[slotCount];
		labelName = new UILabel[slotCount];
		labelNum = new UILabel[slotCount];
		spriteG = new GameObject[slotCount];
		spriteM = new GameObject[slotCount];
		for (int i = 0; i < slotCount; ++i) {
			spriteArry[i] = transform.Find("Sprite" + i).gameObject;
		}
		for (int i = 0; i < slotCount; ++i) {
			select[i] = spriteArry[i].transform.Find("Select").gameObject;
			spriteG[i] = spriteArry[i].transform.Find("SpritebG").gameObject;
			spriteM[i] = spriteArry[i].transform.Find("SpritebM").gameObject;
			labelName[i] = spriteArry[i].transform.Find("LabelName").GetComponent<UILabel>();
			labelNum[i] = spriteArry[i].transform.Find("LabelNum").GetComponent<UILabel>();
			// Storage entries are offset by two: slot 0 shows entry 2 and slot 6 shows entry 8.
			labelName[i].text = AppManager.Instance.StorageManager.GetVMName(i + 2);
			// Type 0 hides SpritebG and any other type hides SpritebM, so exactly one currency
			// icon stays visible.
			if (AppManager.Instance.StorageManager.GetVMType(i + 2) == 0) {
				spriteG[i].SetActiveRecursively(false);
			} else {
				spriteM[i].SetActiveRecursively(false);
			}
			labelNum[i].text = AppManager.Instance.StorageManager.GetVMPrice(i + 2).ToString();
		}
		// All selection markers start hidden.
		for (int i = 0; i < slotCount; ++i) {
			select[i].SetActiveRecursively(false);
		}
	}

}
