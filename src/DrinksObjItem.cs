/*
 * Fills a two-slot table row from storage data. Set rebuilds every array and finds the children
 * Sprite0 and Sprite1, then under each one Select, SpritebG, SpritebM, LabelName and LabelNum. It
 * writes a name and price per slot, hides one background sprite by type, and clears every
 * selection mark.
 */
using UnityEngine;

public class DrinksObjItem : UIVTableItem {

	private UILabel[] labelName;
	private UILabel[] labelNum;
	public GameObject[] spriteArry;
	public GameObject[] select;
	
	private GameObject[] spriteG;
	private GameObject[] spriteM;
	
	public void Set()
	{
		// The slot index goes straight to the storage getters, so this row always shows storage
		// entries 0 and 1.
		int slotCount = 2;
		spriteArry = new GameObject[slotCount];
		select = new GameObject[slotCount];
		labelName = new UILabel[slotCount];
		labelNum = new UILabel[slotCount];

		spriteG = new GameObject[slotCount];
		spriteM = new GameObject[slotCount];
		for (int i = 0; i < slotCount; i++)
		{
			spriteArry[i] = transform.Find ("Sprite" + i).gameObject;	
		}	
		
		for (int i = 0; i < slotCount; i++)
		{
			select[i] = spriteArry[i].transform.Find ("Select").gameObject;	
			
			spriteG[i] = spriteArry[i].transform.Find ("SpritebG").gameObject;
			spriteM[i] = spriteArry[i].transform.Find ("SpritebM").gameObject;

			labelName[i] =spriteArry[i].transform.Find ("LabelName").GetComponent<UILabel>();
			labelNum[i] = spriteArry[i].transform.Find ("LabelNum").GetComponent<UILabel>();

			labelName[i].text = AppManager.Instance.StorageManager.GetVMName(i);
			
			// Type 0 keeps SpritebM and hides SpritebG; any other type keeps SpritebG and hides
			// SpritebM.
			if (AppManager.Instance.StorageManager.GetVMType(i) == 0)
			{
                spriteG[i].SetActiveRecursively(false);
			}
			else
			{
                spriteM[i].SetActiveRecursively(false);
			}
			labelNum[i].text = AppManager.Instance.StorageManager.GetVMPrice(i).ToString();
		}
		for (int i = 0; i < slotCount; i++)
		{
			select[i].SetActiveRecursively(false);
		}
	}
}
