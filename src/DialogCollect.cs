/*
 * Shows the progress of one weapon-piece collection and pays out its three rewards: gems at 5 and
 * at 10 pieces, and the finished weapon once the count reaches WeaponCollectNum. Set must run
 * first, because it fixes the collection id, the weapon inventory index and the piece count that
 * UpdateItem and the ClamAction handlers read. UpdateItem redraws each reward slot from the saved
 * claim flags, and each gem claim writes its flag, saves and redraws. An outright purchase goes
 * through a query dialog that is given BuyBack as its callback.
 */
using UnityEngine;

public class DialogCollect:UIDialog
{
    public UILabel labelTitle;
    public UILabel labelInfo0;
    public UILabel labelInfo1;
    public UILabel labelNum;
    public UILabel labelPrice;
    public UISprite spriteProgress;
    public UILabel[] labelClam;

    public GameObject[] lockObj;
    public GameObject[] imgObj;
    public GameObject[] ButtonArry;
    public GameObject[] Light;
    int weaponNum;
    int id;
    int collectNum;
    string weaponName;
    public void Set(int id)
    {
        this.id = id;
        collectNum = AppManager.Instance.GetCollectWeaponNum(id);
        labelNum.text =collectNum +"/20";
        // Collection ids 0, 1 and 2 map to fixed offsets from the gloves, bat and sling start
        // indices. Any other id leaves weaponNum as it was.
        switch (id)
        {
            case 0:
                weaponNum = GlobeData.GlovesStartNum + 3;
                break;
            case 1:
                weaponNum = GlobeData.BatStartNum + 4;
                break;
            case 2:
                weaponNum = GlobeData.SlingStartNum + 4;
                break;
        }
        weaponName = AppManager.Instance.StorageManager.GetInventoryName(weaponNum);
        labelTitle.text =weaponName;
        labelInfo0.text = weaponName + " piece distribute in erery coner of the campus.";
        labelInfo1.text = "Collect all 20 pieces to complete the powerful weapon "+ weaponName +".";
        // Only this collection's picture stays visible, and the loop expects exactly three
        // pictures in imgObj.
        for (int i = 0; i < 3; i++)
        {
            if (i != id)
            {
                imgObj[i].SetActiveRecursively(false);
            }
        }
        // The bar height scales the piece count onto 423 units, multiplying before dividing to
        // keep integer precision. For example, 10 pieces of 20 give 10*423/20 = 211.
        int progressLen = collectNum*423/GlobeData.WeaponCollectNum;
        // A save without a claim table gets a 3 by 2 table (collection id by 5-piece and 10-piece
        // reward). The table is saved here so that UpdateItem can index into it.
        if (AppManager.Instance.StoreManager.gameData.WeaponClam == null)
        {
            AppManager.Instance.StoreManager.gameData.WeaponClam = new bool[3][];
            for (int i = 0; i < 3; i++)
            {
                AppManager.Instance.StoreManager.gameData.WeaponClam[i] = new bool[2];
            }
            AppManager.Instance.StoreManager.Save();
        }
        spriteProgress.SetDimensions(30, progressLen);
        // UpdateButton runs once the dialog's bring-in transition finishes.
        this.controller.OnBringInComplete += UpdateButton;
        UpdateItem();
    }

    /// <summary>
    /// All lights start off, and a light is switched back on only for a tier that is reached but
    /// not yet claimed. A reached tier hides its lock, while an unreached tier hides its claim
    /// label instead.
    /// </summary>
    private void UpdateItem()
    {
        for (int i = 0; i < 3; i++)
        {
            Light[i].SetActiveRecursively(false);
        }
        if (collectNum>=5)
        {
            if (AppManager.Instance.StoreManager.gameData.WeaponClam[id][0])
            {
                labelClam[0].text = "CLAMED";
            }
            else
            {
                labelClam[0].text = "CLAM";
                Light[0].SetActiveRecursively(true);
            }
            lockObj[0].SetActiveRecursively(false); 
        }
        else
        {
            labelClam[0].gameObject.SetActiveRecursively(false); 
        }
        if (collectNum>=10)
        {
            if (AppManager.Instance.StoreManager.gameData.WeaponClam[id][1])
            {
                labelClam[1].text = "CLAMED";
            }
            else
            {
                labelClam[1].text = "CLAM";
                Light[1].SetActiveRecursively(true);
            }
            lockObj[1].SetActiveRecursively(false);
        }
        else
        {
            labelClam[1].gameObject.SetActiveRecursively(false); 
        }
        // The weapon tier needs an exact match with WeaponCollectNum and is tracked by the
        // weapon's WeaponFlag entry rather than by the claim table.
        if (collectNum == GlobeData.WeaponCollectNum)
        {
            if (AppManager.Instance.StoreManager.gameData.WeaponFlag[weaponNum])
            {
                labelClam[2].text = "CLAMED";
            }
            else
            {
                labelClam[2].text = "CLAM";
                Light[2].SetActiveRecursively(true);
            }
            lockObj[2].SetActiveRecursively(false);
        }
        else
        {
            labelClam[2].gameObject.SetActiveRecursively(false); 
        }
    }

    /// <summary>
    /// Grants the 20-gem reward at most once per collection. The flag is set and saved before
    /// UpdateItem redraws the slot as claimed, and the event label appends 5 to the weapon name.
    /// </summary>
    public void ClamAction0()
    {
        if (collectNum >= 5)
        {
            if (AppManager.Instance.StoreManager.gameData.WeaponClam[id][0] == false)
            {
                AppManager.Instance.StoreManager.gameData.WeaponClam[id][0] = true;
                AppManager.Instance.StoreManager.gameData.gemNum +=20;
                ShellManager.Instance.TopMenu.Refresh();
                AppManager.Instance.StoreManager.Save();
                UpdateItem();
                Platform.FlurryLogEventMap(FlurryTitle.Store, FlurryEvent.ItemCollection_full, weaponName + "5");
            }
        }
    }

    /// <summary>
    /// Follows the same flow as ClamAction0 for the 10-piece tier and pays 50 gems.
    /// </summary>
    public void ClamAction1()
    {
        if (collectNum >= 10)
        {
            if (AppManager.Instance.StoreManager.gameData.WeaponClam[id][1] == false)
            {
                AppManager.Instance.StoreManager.gameData.WeaponClam[id][1] = true;
                AppManager.Instance.StoreManager.gameData.gemNum += 50;
                ShellManager.Instance.TopMenu.Refresh();
                AppManager.Instance.StoreManager.Save();
                UpdateItem();
                Platform.FlurryLogEventMap(FlurryTitle.Store, FlurryEvent.ItemCollection_full, weaponName + "10");
            }
        }
    }

    /// <summary>
    /// This tier has no already-claimed check. It sets the weapon's owned flag, saves, and shows
    /// the weapon with ShowInit disabled on close, then refreshes the inventory and closes.
    /// </summary>
    public void ClamAction2()
    {
        if (collectNum >= GlobeData.WeaponCollectNum)
        {
            AppManager.Instance.StoreManager.gameData.WeaponFlag[weaponNum] = true;
            AppManager.Instance.StoreManager.Save();
            ShellManager.Instance.ShowDialogGetInventory(weaponNum,false);
            ShellManager.Instance.InventoryMenu.Refresh();
            this.Close();
            Platform.FlurryLogEventMap(FlurryTitle.Store, FlurryEvent.ItemCollection_full, weaponName + "20");
        }
    }

    void UpdateButton(ControlStateController control)
    {
        for (int count = ButtonArry.Length,j=0; j < count; j++)
        {
            ButtonArry[j].GetComponent<BoxCollider>().enabled = false;
            ButtonArry[j].GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// Shows the weapon, refreshes the inventory and the top bar, has GameManager run
    /// DestoryCollect, and then closes this dialog.
    /// </summary>
    public void BuyBack()
    {
        ShellManager.Instance.ShowDialogGetInventory(weaponNum, false);
        ShellManager.Instance.InventoryMenu.Refresh();
        ShellManager.Instance.TopMenu.Refresh();
        GameManager.Instance.DestoryCollect();
        Close();

    }
    public void BuyAction()
    {
        ShellManager.Instance.ShowDialogQueryBuyCollect(weaponNum,BuyBack);
    }
}
