/*
 * Lets the player give one of seven gifts to the current melee target while the game is nearly
 * paused. Set reads the target's like value and enemy type, fills in each gift's count and like
 * bonus, and binds each item to SelectAction. SelectAction spends one gift, writes its like value
 * and any group bonus to the player's blackboard, saves, and runs the caller's action. Every path
 * ends in CloseAction, which restores normal time.
 */
using System;
using UnityEngine;

public class DialogSendGift : UIDialog
{
    public GameObject[] Gift;
    public GameObject buttonClose;
    public UILabel labelLikeNum;
    public UISprite spriteLikeNum;
   private UILabel[] labelGiftNum;
   private UILabel[] labelGiftLike;
   E_EnemyType enemyType;
   Action _action;
   public void Set(Action action)
   {
       // Time slows almost to a stop until CloseAction sets it back to 1.
       Time.timeScale = 0.00001f;
       this._action = action;
       this.labelGiftNum = new UILabel[7];
       this.labelGiftLike = new UILabel[7];
       for (int i = 0; i < 7; i++)
       {
           // Labels are found by child path under each gift, so the gift objects must contain
           // these paths.
           this.labelGiftNum[i] = Gift[i].transform.Find("info/LabelNum").GetComponent<UILabel>();
           this.labelGiftLike[i] = Gift[i].transform.Find("info/Sprite/Label").GetComponent<UILabel>();
           Gift[i].GetComponent<VMObjItem>().Set(i, SelectAction);
       }
       // Like is out of 100 and maps onto a bar 172 wide, so a like of 50 gives a width of 86
       // after integer division.
       int barLength = 172;
       int like = (int)Player.Instance.Owner.BlackBoard.Desires.MeleeTarget.BlackBoard.Like;
       labelLikeNum.text = like + "/100";
       int width = like * barLength / 100;
       int height = 12;
       spriteLikeNum.SetDimensions(width, height);

       this.enemyType = Player.Instance.Owner.BlackBoard.Desires.MeleeTarget.BlackBoard.EnemyType;
       for (int i = 0; i < 7; i++)
       {
           // Gift slot i uses the saved count VMNum[i + 2], and SelectAction uses the same offset.
           labelGiftNum[i].text = "X " + AppManager.Instance.StoreManager.gameData.VMNum[i + 2].ToString();
           labelGiftLike[i].text = "+ " + AppManager.Instance.StorageManager.GetVMLike(i, enemyType).ToString();
       }
       this.controller.OnBringInComplete += UpdateButton;
   }

    public void CloseAction()
    {
        Time.timeScale = 1;
        this.Close();
    }

    void UpdateButton(ControlStateController control)
    {
        for (int i = 0; i < 7; i++)
        {
            Gift[i].GetComponent<BoxCollider>().enabled = false;
            Gift[i].GetComponent<BoxCollider>().enabled = true;
        }
        buttonClose.GetComponent<BoxCollider>().enabled = false;
        buttonClose.GetComponent<BoxCollider>().enabled = true;
    }

    public void SelectAction(int id)
    {
       
            if (AppManager.Instance.StoreManager.gameData.VMNum[id + 2] > 0)
            {
                AppManager.Instance.AddGift();
                Player.Instance.Owner.BlackBoard.GiftLike = AppManager.Instance.StorageManager.GetVMLike(id, enemyType);
                // GiftGroupType stays -1 unless one of the cases below matches.
                Player.Instance.Owner.BlackBoard.GiftGroupType = -1;
                // Gifts 0 to 3 each give 50 to one group only (Nerds, Preppies, Bullies, Jocks),
                // and gift 4 gives nothing. Gifts 5 and 6 give 30 and 50 to any group except
                // Security.
                switch (id)
                {
                    case 0:
                        if (Utils.GetGroupType(enemyType) == E_GroupType.Nerds)
                        {
                            Player.Instance.Owner.BlackBoard.GiftGroupType = (int)E_GroupType.Nerds;
                            Player.Instance.Owner.BlackBoard.GiftGroupNum = 50;
                        }
                       
                        break;
                    case 1:
                        if (Utils.GetGroupType(enemyType) == E_GroupType.Preppies)
                        {
                            Player.Instance.Owner.BlackBoard.GiftGroupType = (int)E_GroupType.Preppies;
                            Player.Instance.Owner.BlackBoard.GiftGroupNum = 50;
                        }
                       
                        break;
                    case 2:
                        if (Utils.GetGroupType(enemyType) == E_GroupType.Bullies)
                        {
                            Player.Instance.Owner.BlackBoard.GiftGroupType = (int)E_GroupType.Bullies;
                            Player.Instance.Owner.BlackBoard.GiftGroupNum = 50;
                        }
                        
                        break;
                    case 3:
                        if (Utils.GetGroupType(enemyType) == E_GroupType.Jocks)
                        {
                            Player.Instance.Owner.BlackBoard.GiftGroupType = (int)E_GroupType.Jocks;
                            Player.Instance.Owner.BlackBoard.GiftGroupNum = 50;
                        }
                        
                        break;
                    case 4:
                        break;
                    case 5:
                        if (Utils.GetGroupType(enemyType) != E_GroupType.Security)
                        {
                            Player.Instance.Owner.BlackBoard.GiftGroupType = (int)Utils.GetGroupType(enemyType);
                            Player.Instance.Owner.BlackBoard.GiftGroupNum = 30;
                        }
                        break;
                    case 6:
                        if (Utils.GetGroupType(enemyType) != E_GroupType.Security)
                        {
                            Player.Instance.Owner.BlackBoard.GiftGroupType = (int)Utils.GetGroupType(enemyType);
                            Player.Instance.Owner.BlackBoard.GiftGroupNum = 50;
                        }
                        break;
                }
                // The event label numbers gifts from 1, and the count is decremented and saved
                // only after the blackboard values are set.
                Platform.FlurryLogEventMap(FlurryTitle.Interaction, FlurryEvent.SendGift, (id + 1).ToString());
                AppManager.Instance.StoreManager.gameData.VMNum[id + 2]--;
                AppManager.Instance.StoreManager.Save();
                if (_action != null)
                {
                    _action();
                }
            }
            else
            {
                Platform.ToastShort("You don't have this gift");
            }
        // This runs whether or not a gift was spent, so selecting a gift the player lacks also
        // closes the dialog.
        CloseAction();
    }
}
