/*
 * Offers one limited-time sale and logs show, buy and success events tagged with the sale id. The
 * feature view hidden in Set comes back on close unless the buy menu is open.
 */
using UnityEngine;

public class DialogSale:UIDialog
{
    public GameObject buttonBuy;
    public GameObject buttonClose;

    int id;
    public void Set(int id)
    {
        this.id = id;
        Platform.FlurryLogEventMap(FlurryTitle.LTO, FlurryEvent.LTOShow, id.ToString());
        Platform.HideFeatureView();
        this.controller.OnBringInComplete += UpdateButton;
    }

    public void CloseAction()
    {
        if (!ShellManager.Instance.IsBuyMenu())
        {
            Platform.ShowFeatureView();
        }
        Close(); 
    }

    public void BuyAction()
    {
        Platform.FlurryLogEventMap(FlurryTitle.LTO, FlurryEvent.LTOBuy, id.ToString());
        // Sale ids map to billing product 12 + id, so sale 0 bills product 12. The lambda passed
        // to Billing asks GetSale to grant the sale, with CallBack as its completion.
        Platform.Billing(12 + id, () => AppManager.Instance.GetSale(id, CallBack));
    }

    void CallBack()
    {
        Platform.FlurryLogEventMap(FlurryTitle.LTO, FlurryEvent.LTOSuccess, id.ToString());
        Platform.FlurryLogEventMap(FlurryTitle.LTO, FlurryEvent.LTOLevel, AppManager.Instance.GetExpLevel().ToString());
        AudioManager.Instance.PlaySound(SoundIds.Buy_succeed);
        ShellManager.Instance.TopMenu.Refresh();
        Close();
    }

    void UpdateButton(ControlStateController control)
    {
        buttonBuy.GetComponent<BoxCollider>().enabled = false;
        buttonBuy.GetComponent<BoxCollider>().enabled = true;

        buttonClose.GetComponent<BoxCollider>().enabled = false;
        buttonClose.GetComponent<BoxCollider>().enabled = true;
        
    }
}
