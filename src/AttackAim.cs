/*
 * Turns touches on a round aim button into player aim, shot or cancel actions. A press records its
 * touch, starts aiming and zeroes the blackboard aim timer, which Update then grows by each
 * frame's delta time while held. A drag by that same touch outside the radius marks the gesture as
 * out. On release by that touch, the player shoots only if the touch is still inside and never
 * left; otherwise aiming stops.
 */
using UnityEngine;

public class AttackAim : MonoBehaviour {

    private int radius = 39;
    private int lastTouchId;
    private bool isOut;
    private bool IsPress;
    public void OnPress(bool isPressed)//前时按住，后时放开
    {
        IsPress = isPressed;
        if(isPressed) 
        {
            isOut = false;
            lastTouchId = UICamera.currentTouchID;
            Player.Instance.ActionAttackAim();

            Player.Instance.Owner.BlackBoard.AttackAimTime = 0;
        }
        else if(UICamera.currentTouchID == lastTouchId)
        {
            if (!IsInButton() || isOut)//取消攻击
            {
                Player.Instance.ActionStopAim();               
            }
            else//投掷
            {
                Player.Instance.ActionAttackShot();
            }
        }
    }
    
    public void OnDrag(Vector2 delta)//拖拽
    {
        if ((lastTouchId == UICamera.currentTouchID) && (!IsInButton()))
        {
            isOut = true;
        }
    }

    void Update()
    {
        if (IsPress)
        {
            Player.Instance.Owner.BlackBoard.AttackAimTime += Time.deltaTime;
        }
    }

    //是否在按钮范围内
    private bool IsInButton()
    {
        Vector3 touchPos = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
        // The touch is moved into the button's local space, so the 39 radius is measured from the
        // button's pivot in local units.
        if (transform.InverseTransformPoint(touchPos).magnitude > radius)
        {
            return false;
        }
        return true;
    }
	
}
