/*
 * Shows one class entry: Set stores an id and callback, shows that id's stored count as a number
 * and as up to five icons, and names the class; SelectAction plays a click sound and hands the
 * stored id back to the callback.
 */
using System;

public class ClassItem : UnityEngine.MonoBehaviour
{
    public UILabel labelNum;
    public UILabel labelName;
    public UnityEngine.GameObject[] spriteArry;
    public UISprite select;
    private System.Action<int> _action;
    private int id;

    public void Set( int id , System.Action<int> action )
    {
        this.id = id;
        this._action = action;

        int count = AppManager.Instance.StoreManager.gameData.ClassNum[ id ];
        labelNum.text = "X "+count;
        // Icon i is shown when i < count, so a count of 3 shows icons 0–2; spriteArry needs at
        // least five entries, and counts above five still show only five.
        for( int i = 0 ; i < 5 ; i++ )
        {
            if( i < count )
            {
                spriteArry[ i ].SetActiveRecursively( true );
            }
            else
            {
                spriteArry[ i ].SetActiveRecursively( false );
            }
        }

        select.gameObject.SetActiveRecursively( false );

        switch( id )
        {
            case 0:
                labelName.text = "CHEMISTRY";
                break;
            case 1:
                labelName.text = "BIOLOGY";
                break;
            case 2:
                labelName.text = "ENGLISH";
                break;
            case 3:
                labelName.text = "BASKETBALL";
                break;
        }
    }

    public void SelectAction()
    {
        AudioManager.Instance.PlaySound( SoundIds.Button_click );

        if( null != _action )
        {
            _action( id );
        }
    }
}
