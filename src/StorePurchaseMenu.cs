/*
 * Fills six purchase slots for one currency type with counts from Platform.coinCount, and
 * refreshes the top menu after a purchase callback. Each entry hooks the bring-in completion so
 * the slots' colliders are toggled off and on.
 */
using System;
using UnityEngine;

public class StorePurchaseMenu : ShellMenu
{
	public UILabel[] labelNum;
	public MoneyItem[] moneyItem;
	public ECurrencyType Type;
	public GameObject bg;

	public override void Init()
	{
		base.Init();
		// SOFT reads entries 0 to 5 of the coin table and any other type reads 6 to 11; for
		// example the third HARD slot gets id 8.
		int num = 0;
		if (this.Type == ECurrencyType.SOFT)
		{
			num = 0;
		}
		else
		{
			num = 6;
		}
		for (int i = 0; i < 6; i++)
		{
			this.labelNum[i].text = Platform.coinCount[(num + i)].ToString();
			this.moneyItem[i].id = num + i;
			this.moneyItem[i].callBack = new Action(this.BuyCallBack);
		}
	}

	public override void Refresh()
	{
		base.Refresh();
	}

	private void UpdateButton(ControlStateController control)
	{
		for (int i = 0; i < 6; i++)
		{
			this.moneyItem[i].GetComponent<BoxCollider>().enabled = false;
			this.moneyItem[i].GetComponent<BoxCollider>().enabled = true;
		}
	}

	public override void OnEnter()
	{
		base.OnEnter();
		// The handler is taken off before it is added, so repeated entries keep a single call.
		this.mainController.OnBringInComplete -= this.UpdateButton;
		this.mainController.OnBringInComplete += this.UpdateButton;
		this.bg.SetActiveRecursively(true);
	}

	public override void OnExit()
	{
		base.OnExit();
		this.bg.SetActiveRecursively(false);
	}

	private void CashPressed()
	{
	}

	private void BuyCallBack()
	{
		ShellManager.Instance.TopMenu.Refresh();
	}
}
