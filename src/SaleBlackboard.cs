/*
 * While the sale is showing, writes its remaining time to the main menu's sale label each frame;
 * otherwise refreshes the main menu each frame.
 */
using UnityEngine;


public class SaleBlackboard : MonoBehaviour
{
	private MySaleData saleData;
	private UILabel label;

	private void Start()
	{
		saleData = AppManager.Instance.StoreManager.gameData.SaleData;
		label = (ShellManager.Instance.MainMenu as MainMenu).SaleLabel.GetComponent<UILabel>();
	}

	private void Update()
	{
		if (saleData.IsShow())
		{
			label.text = saleData.RemainTime();
		}
		else
		{
			ShellManager.Instance.MainMenu.Refresh();
		}
	}
}
