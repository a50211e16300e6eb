/*
 * Shows one daily reward: Set labels day id+1 and picks its icon from imgArry and its amount from
 * imgNum by that id (0–6), first changing day 2's and day 7's rewards when stored weapon flags are
 * set; ClickAction returns the id to the callback.
 */
using System;

public class DailyItem : UnityEngine.MonoBehaviour
{
    public UILabel LabelDay;
    public UnityEngine.GameObject Check;
    public UnityEngine.GameObject Select;
    public UILabel labelNum;
    public UnityEngine.GameObject[] img;

    private int[] imgArry = { 0, 3, 1, 0, 0, 2,0 };
    private int[] imgNum = {100, 1, 2, 200, 250, 2, 1 };
    private int _id;

    private System.Action<int> _action;

    public void Set( int id , System.Action<int> action )
    {
        LabelDay.text = "DAY "+ ( id + 1 );
        this._id = id;
        _action = action;

        if( AppManager.Instance.StoreManager.gameData.WeaponFlag[ GlobeData.HatStartNum ] )
        {
            imgArry[ 1 ] = 4;
            imgNum[ 1 ] = 5;
        }
        if ( AppManager.Instance.StoreManager.gameData.WeaponFlag[ GlobeData.GlovesStartNum + 2] )
        {
            imgArry[ 6 ] = 1;
        }

        Select.SetActiveRecursively( false );
        Check.SetActiveRecursively( false );

        // Only hides icons; img[imgArry[id]] is the one left as it was, e.g. day 1 (id 0) keeps
        // img[0].
        for( int i = 0 ; i < img.Length ; i++ )
        {
            if( imgArry[ id ] != i )
            {
                img[ i ].SetActiveRecursively( false );
            }
        }

        labelNum.text = "X "+ imgNum[ id ];
    }

    public void ClickAction()
    {
        if( null != _action )
        {
            _action( _id );
        }
    }
}
