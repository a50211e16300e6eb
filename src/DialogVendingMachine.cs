/*
 * Runs a vending dialog listing one drinks item and one flowers item in a table and sells the
 * chosen entry. Set nearly freezes game time, rebuilds the table, and binds ids 0 and 1 to drinks
 * and 2 to 8 to flowers so each slot calls SelectAction. It also hooks UpdateButton to the end of
 * the bring-in animation. BuyAction sends the selected id to AppManager, and CallBack updates
 * money and menus after a successful purchase.
 */
using UnityEngine;


public class DialogVendingMachine : UIDialog
{
	public GameObject DrinksObj;
	public GameObject FlowersObj;
	public GameObject ButtonBuy;
	public GameObject ButtonBuyBg;
	public GameObject ButtonClose;
	public GameObject ButtonBg;

	public UILabel labelMoney;

	private DrinksObjItem drink;
	private FlowerObjItem flower;

	public UIVTable table;

	private int selectId;

	protected void AddDrink()
	{
		GameObject obj = Instantiate(DrinksObj);
		if (obj != null)
		{
			this.table.AddItem(obj, string.Empty);
		
			this.drink = obj.GetComponent<DrinksObjItem>();
			this.drink.Set();
		}
	}

	protected void AddFlower()
	{
		GameObject obj = Instantiate(FlowersObj);
		if (obj != null)
		{
			this.table.AddItem(obj, string.Empty);

			this.flower = obj.GetComponent<FlowerObjItem>();
			this.flower.Set();
		}
	}

	public void Set()
	{
		// timeScale is made tiny rather than zero; only CloseAction sets it back to 1.
		Time.timeScale = 0.00001f;
		AudioManager.Instance.PlaySound (SoundIds.VendMachine);
		this.table.Clear();
		this.AddDrink();
		this.AddFlower();

		for (int i = 0; i < 2; i++)
		{
			// Shared id space: flower slot i gets i + 2, so flower slot 0 is id 2; SelectAction
			// and CallBack rely on this.
			drink.spriteArry[i].GetComponent<VMObjItem>().Set(i,SelectAction);
			ShellMenu.SetForwardEventsTarget(drink.spriteArry[i],this.table.gameObject);
		}

		for (int i = 0; i < 7; i++)
		{
			flower.spriteArry[i].GetComponent<VMObjItem>().Set(i + 2,SelectAction);
			ShellMenu.SetForwardEventsTarget(flower.spriteArry[i],this.table.gameObject);
		}

		// -1 means nothing is selected, and BuyAction returns on it.
		selectId = -1;
		labelMoney.text = AppManager.Instance.StoreManager.gameData.moneyNum.ToString ();

		controller.OnBringInComplete += this.UpdateButton;
	}

	public void CloseAction()
	{
		Time.timeScale = 1f;
		Close();
	}

	public void SelectAction(int id)
	{
		this.selectId = id;

		// Clears all nine highlights, then lights only the one for id.
		ButtonBuyBg.SetActiveRecursively (false);
		for (int i = 0; i < 2; i++)
		{
			drink.select[i].SetActiveRecursively (false);
		}

		for (int i = 0; i < 7; i++)
		{
			flower.select[i].SetActiveRecursively (false);
		}

		if (id >= 2)
		{
			flower.select [id - 2].SetActiveRecursively (true);
		}
		else
		{
			drink.select [id].SetActiveRecursively (true);
		}
	}
	public void UpdateButton(ControlStateController control)
	{	
		// Each collider is switched off and back on once the dialog finishes moving in.
		for (int i = 0; i < 2; i++)
		{
			drink.spriteArry [i].GetComponent<BoxCollider> ().enabled = false;
			drink.spriteArry [i].GetComponent<BoxCollider>().enabled = true;
		}
		
		for (int i = 0; i < 7; i++)
		{
			flower.spriteArry[i].GetComponent<BoxCollider>().enabled = false;
			flower.spriteArry[i].GetComponent<BoxCollider>().enabled = true;
		}

		ButtonBuy.GetComponent<BoxCollider>().enabled = false;
		ButtonBuy.GetComponent<BoxCollider>().enabled = true;
		ButtonClose.GetComponent<BoxCollider>().enabled = false;
		ButtonClose.GetComponent<BoxCollider>().enabled = true;
		ButtonBg.GetComponent<BoxCollider>().enabled = false;
		ButtonBg.GetComponent<BoxCollider>().enabled = true;
	}

	public void BuyAction()
	{
		if (selectId == -1)
			return;

		AppManager.Instance.BuyItem (selectId, CallBack,this);
	}

	private void CallBack()
	{
		AudioManager.Instance.PlaySound (SoundIds.Buy_succeed);

		labelMoney.text = AppManager.Instance.StoreManager.gameData.moneyNum.ToString ();
		// The item id is placed after the weapon ids by adding GlobeData.WeaponNumLen.
		ShellManager.Instance.ShowDialogGetInventory(GlobeData.WeaponNumLen + selectId, false);
		ShellManager.Instance.TopMenu.Refresh();
		// In Move mode, buying id 2 raises MoveNum from 0 to 1 and shows the buy point.
		if ((AppManager.Instance.ModeManager.ModeType == E_GameMode.Move) && (selectId == 2))
		{
			if(AppManager.Instance.ModeManager.MoveNum == 0)
			{
				AppManager.Instance.ModeManager.MoveNum++;
			}
			GameManager.Instance.GameComponentCreateObj.ShowBuyPoint();
		}
	}
}
