/*
 * Refreshes the main menu on every frame in which the cached sale data reports no daily offer.
 */
using UnityEngine;


public class DailyPackBoard : MonoBehaviour
{
	private MySaleData saleData;

	private void Start()
	{
		saleData = AppManager.Instance.StoreManager.gameData.SaleData;
	}

	private void Update()
	{
		if (!saleData.IsDaily())
		{
			ShellManager.Instance.MainMenu.Refresh();
		}
	}
}
