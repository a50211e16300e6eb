/*
 * NGUI virtual joystick that turns one tracked touch into a thumb offset and an axis, then reports
 * it through static events. OnPress records the touch id and OnDrag follows only that id, while
 * CalculateJoystickAxis clamps the offset to the radius and divides by it. In dynamic mode the
 * widget waits nearly invisible at a default spot and jumps under the finger on press;
 * SetAlwaysShowing turns this off. While isForBid is set, presses and drags are ignored.
 */
using UnityEngine;

public class MyJoystick : MonoBehaviour {

    public delegate void JoystickEventHandler(MyJoystick joystick);

    /// <summary>
    /// 摇杆开始摆动时触发的事件
    /// </summary>
    public static event JoystickEventHandler On_JoystickMoveStart;

    /// <summary>
    /// The events are static, so every instance shares them. Move fires on press and on each drag
    /// of the tracked touch, Holding fires every frame while held, and MoveEnd fires on release or
    /// from JoystickEnd.
    /// </summary>
    public static event JoystickEventHandler On_JoystickMove;

    public static event JoystickEventHandler On_JoystickHolding;

    public static event JoystickEventHandler On_JoystickMoveEnd;

    /// <summary>
    /// Awake applies this name to the GameObject.
    /// </summary>
    [SerializeField]
    private string joystickName = "NguiJoystick";
    public string JoystickName
    {
        get { return this.joystickName; }
    }

    [HideInInspector]
    private bool isLimitInCircle = true;
    public bool IsLimitInCircle
    {
        get { return this.isLimitInCircle; }
    }

    /// <summary>
    /// Half the widget's side in NGUI units; the thumb is clamped to it and the axis is divided by
    /// it.
    /// </summary>
    [SerializeField]
    private int radius = 100;
    public int Radius
    {
        get { return this.radius; }
    }

    private Vector2 joystickAxis = Vector2.zero;
    public Vector2 JoystickAxis
    {
        get { return this.joystickAxis; }
    }

    /// <summary>
    /// The axis from the calculation before the latest one.
    /// </summary>
    private Vector2 lastJoystickAxis = Vector2.zero;
    public Vector2 LastJoystickAxis
    {
        get { return this.lastJoystickAxis; }
    }

    /// <summary>
    /// Passing true shows the joystick where it is and switches dynamic mode off; passing false
    /// later does not switch it back on.
    /// </summary>
    public void SetAlwaysShowing(bool isAlwaysShowing)
    {
        this.isAlwaysShowing = isAlwaysShowing;
        if(isAlwaysShowing)
        {
            ShowInPlace();
            isDynamic = false;
        }
    }

    /// <summary>
    /// root must be fetched before Init, because SetJoystickSize resizes it.
    /// </summary>
    void Awake()
    {
        this.name = this.JoystickName;
        this.root = this.GetComponent<UIWidget>();
        
        Init();
        
    }

    /// <summary>
    /// Fires the holding event every frame while held and not forbidden.
    /// </summary>
    void Update()
    {
        if (!this.isForBid && this.isHolding)
        {
            if (On_JoystickHolding != null)
            {
                On_JoystickHolding(this);
            }
        }
    }

	/// <summary>
	/// Recenters the background and thumb, resizes them and hides the widget in dynamic mode;
	/// ComponentPlayer.SetActive calls it again.
	/// </summary>
	public void Init () {
		this.bg = this.GetComponent<UITexture>();
		this.bg.transform.localPosition = Vector3.zero;
		
		this.thumb = this.ThumbGO.GetComponent<UISprite>();
		this.thumb.transform.localPosition = Vector3.zero;

        SetJoystickSize(radius);	
		
		this.InitDynamic();
	}

	private void InitDynamic()
	{
		if(this.isDynamic)
		{
			this.Hide();
		}
    }
	
    /// <summary>
    /// 设置透明度
    /// </summary>
    /// <param name="alpha"></param>
    private void SetAlpha(float alpha)
    {
        // Changes only alpha and keeps the widget's RGB.
        this.root.color = new Color(root.color.r, root.color.g, root.color.b, alpha);
    }

    /// <summary>
    /// 隐藏操纵杆
    /// </summary>
    private void Hide()
    {
        // Dims to 0.01 alpha, resizes to the dynamic area (300×400 by default) and moves to
        // defPos.
        this.SetAlpha(0.01f);
        this.root.width = this.dynamicWidth;
        this.root.height = this.dynamicHeight;
        this.root.transform.localPosition = defPos;
    }

    public void HideDynamic()
    {
        if (isAlwaysShowing)
        {
            return;
        }
        if(this.isDynamic)
        {
            this.Hide();
        }
    }

    /// <summary>
    /// 动态操纵杆区域显示
    /// </summary>
    private void ShowDynamic()
    {
        this.ShowDynamic(UICamera.currentTouch.pos);
    }

    /// <summary>
    /// 动态操纵杆显示
    /// </summary>
    /// <param name="screenPos"></param>
    private void ShowDynamic(Vector3 screenPos)
    {
        // The touch is converted into the UI camera's local space, and x is divided by the screen
        // aspect over 800/480 (about 1.667). At 1920×1080 (1.778) scaleRate is about 1.067, so x
        // shrinks about 6%.
        if (this.isDynamic)
        { 
            this.SetAlpha(1.0f);

            SetJoystickSize(radius);	

            float pixelAdjustment = UIRoot.GetPixelSizeAdjustment(gameObject);
            float halfWidth = this.root.width * 0.5f;
            float halfHeight = this.root.height * 0.5f;
            halfWidth /= pixelAdjustment;
            halfHeight /= pixelAdjustment;
            float px = (screenPos.x < halfWidth) ? (screenPos.x - halfWidth) : 0.0f;
            float py = (screenPos.y < halfHeight) ? screenPos.y - halfHeight : 0;

            Vector3 nguiPos = this.ScreenPos_to_NGUIPos(screenPos);
            float orgScale = 800f * 1f / 480;
            float realScale = (float)(Screen.width * 1.0 / Screen.height);
            float scaleRate = realScale / orgScale;
            nguiPos.x /= scaleRate;
            this.transform.localPosition =  nguiPos;
        }
    }

    /// <summary>
    /// 动态操纵杆显示
    /// </summary>
    private void ShowInPlace()
    {
        this.SetAlpha(1.0f);
        
        SetJoystickSize(radius);	
    }

    /// <summary>
    /// 发生触碰时触发
    /// </summary>
    /// <param name="isPressed"></param>
	public void OnPress (bool isPressed) {

        // A forbidden joystick logs the press and ignores it.
        if (this.isForBid)
        {
            Debug.Log(@"joystick is forbid!");
            return;
        }

        if (isPressed)
        {
            //动态操纵杆区域显示
            ShowDynamic();
            // Recording the touch id makes drags and releases from other fingers be ignored.
            lastTouchId = UICamera.currentTouchID;
            isHolding = true;
            CalculateJoystickAxis();

            if (On_JoystickMoveStart != null)
            {
                On_JoystickMoveStart(this);
            }

            if (On_JoystickMove != null)
            {
                On_JoystickMove(this);
            }
        }
        else 
        {
            // Only the tracked touch's release ends the hold. The axis is worked out one last time
            // before MoveEnd fires, and the thumb is recentered afterwards.
            if (UICamera.currentTouchID == lastTouchId)
            {
                isHolding = false;
                HideDynamic();

                CalculateJoystickAxis();

                    if (On_JoystickMoveEnd != null)
                    {
                        On_JoystickMoveEnd(this);
                    }
                    thumb.transform.localPosition = Vector3.zero;
                
            }
        }

	}

    /// <summary>
    /// Ends the hold with no touch, fires MoveEnd and deactivates the UIPlaying joystick's object;
    /// JoystickAxis keeps its last value.
    /// </summary>
    public void JoystickEnd()
    {
        isHolding = false;
        if (On_JoystickMoveEnd != null)
        {
            On_JoystickMoveEnd(this);
        }
        MonoInstance<UIPlaying>.Instance.Joystick.gameObject.SetActiveRecursively(false);
    }

    private bool isAlwaysShowing;

    public void OnDrag(Vector2 delta)
    {
        if (isForBid)
        {
            return;
        }

        if (this.lastTouchId == UICamera.currentTouchID)
        {
            CalculateJoystickAxis();
            if (On_JoystickMove != null)
            {
                On_JoystickMove(this);
            }
        }
    }
	
    /// <summary>
    /// 计算摇杆位置
    /// </summary>
	private void CalculateJoystickAxis()
    {
            // Touch to world through the UI camera, then into joystick space. With radius 100, a
            // local point (150,0) is clamped to (100,0), giving axis (1,0), while (30,40) gives
            // axis (0.3,0.4).
            Vector3 pos = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
            Vector3 thumbPos = this.transform.InverseTransformPoint(pos);
            if (isLimitInCircle && (thumbPos.magnitude > this.radius))
            {
                thumbPos = thumbPos.normalized * this.radius;
            }
            this.thumb.transform.localPosition = thumbPos;

            this.lastJoystickAxis = this.joystickAxis;
            this.joystickAxis = new Vector2(thumbPos.x / radius, thumbPos.y / radius);
	}

    /// <summary>
    /// 屏幕坐标转化为NGUI坐标
    /// </summary>
    /// <param name="screenPos"></param>
    /// <returns></returns>
    private Vector3 ScreenPos_to_NGUIPos(Vector3 screenPos)
    {
        // Looks the camera up by tag on every call.
        Camera cam = GameObject.FindGameObjectWithTag("NguiMainCamera").GetComponent<Camera>();

        Vector3 worldPos = cam.ScreenToWorldPoint(screenPos);
        worldPos = cam.transform.InverseTransformPoint(worldPos);
        return worldPos;
    }

    private Vector3 ScreenPos_to_NGUIPos(Vector2 screenPos)
    {
        return this.ScreenPos_to_NGUIPos(new Vector3(screenPos.x, screenPos.y, 0));
    }

    /// <summary>
    /// 根据区域半径设置摇杆尺寸
    /// </summary>
    /// <param name="radius"></param>
    private void SetJoystickSize(int radius)
    {
        // The widget is a 2r square and the thumb 40% of it: radius 100 gives 200×200 and 80×80.
        this.root.width = 2 * radius;
        this.root.height = 2 * radius;

        this.thumb.width = (int)(0.4f * this.root.width);
        this.thumb.height = (int)(0.4f * this.root.height);
    }

    /// <summary>
    /// 是否禁用
    /// </summary>
    private bool isForBid = false;
    public bool IsForBid
    {
        get { return this.isForBid; }
    }

    /// <summary>
    /// 是否处于移动状态
    /// </summary>
    private bool isHolding = false;
    public bool IsHolding
    {
        get { return this.isHolding; }
    }

    [SerializeField]
    private bool isRunInEditor = false;

    [SerializeField]
    private bool isDynamic = false;
    /// <summary>
    /// Touch id captured on press.
    /// </summary>
    private int lastTouchId;

    [SerializeField]
    private int dynamicWidth = 300;

    [SerializeField]
    private int dynamicHeight = 400;

    private UIWidget root;

    [System.NonSerialized]
    private UITexture bg;

    [System.NonSerialized]
    private UISprite thumb;
    public GameObject ThumbGO;
    /// <summary>
    /// Where Hide parks the dynamic joystick.
    /// </summary>
    private Vector3 defPos = new Vector3(-250f, -65f, 0);
}
