/*
 * On a tap that ProposeClick allows, logs a Flurry request event and starts billing for id; when
 * billing completes, it calls GetPurchase with callBack.
 */
using UnityEngine;

public class MoneyItem : MonoBehaviour {
    public int id;
    public System.Action callBack;
    public void BuyAction()
    {
        if (ShellManager.Instance != null && ShellManager.Instance.ProposeClick())
        {
            Platform.FlurryLogEventMap(FlurryTitle.ChargeSoure, DialogPurchase.FlurryFirst, "request" + DialogPurchase.FlurrySecond);

            Platform.Billing(id, () => AppManager.Instance.GetPurchase(id, callBack));
        }
    }
}
