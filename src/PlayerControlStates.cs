using UnityEngine;

/// <summary>
/// The player's input: the on-screen joystick gives Move (a direction on the ground, seen from the
/// camera, and its force 0 to 1), a view drag gives View (degrees of yaw and pitch), and the
/// on-screen buttons call the action delegates ComponentPlayer sets. A disabled Move or View
/// takes no input.
/// </summary>
public class PlayerControlStates
{
	public class MoveState
	{
		public bool Enabled = true;
		public Vector3 Direction;
		public float Force;

		public void ZeroInput()
		{
			Direction = Vector3.zero;
			Force = 0;
		}
	}

	public class ViewState
	{
		public bool Enabled = true;
		public float YawAdd;
		public float PitchAdd;

		public void ZeroInput()
		{
			YawAdd = 0;
			PitchAdd = 0;
		}
	}

	// Degrees turned per pixel dragged.
	const float ViewSpeed = 0.2f;

	public MoveState Move = new MoveState();
	public ViewState View = new ViewState();

	public System.Action BoxingDelegate;
	public System.Action DisruptDelegate;
	public System.Action DodgeDelegate;
	public System.Action JumpDelegate;
	public System.Action ChangeViewDelegate;
	public System.Action PickDelegate;
	public System.Action PortalDelegate;
	public System.Action UseBoxingDelegate;
	public System.Action UseSlingDelegate;
	public System.Action UseBatDelegate;
	public System.Action WeaponChangeDelegate;
	public System.Action SpeedDelegate;
	public System.Action DropDelegate;
	public System.Action CheckDelegate;
	public System.Action DrinkDelegate;

	private Vector2 joystickAxis;

	public void Start()
	{
		MyJoystick.On_JoystickMove += OnJoystickMove;
		MyJoystick.On_JoystickMoveEnd += OnJoystickMoveEnd;
	}

	void OnJoystickMove(MyJoystick joystick)
	{
		joystickAxis = joystick.JoystickAxis;
	}

	void OnJoystickMoveEnd(MyJoystick joystick)
	{
		joystickAxis = Vector2.zero;
	}

	public void Update()
	{
		if (Move.Enabled && joystickAxis != Vector2.zero)
		{
			Vector3 forward = GameCamera.Instance.CameraForward;
			Vector3 right = GameCamera.Instance.CameraRight;
			forward.y = 0;
			right.y = 0;
			Move.Direction = (forward.normalized * joystickAxis.y + right.normalized * joystickAxis.x).normalized;
			Move.Force = joystickAxis.magnitude;
		}
		if (View.Enabled)
		{
			View.YawAdd = MyViewCtl.dragDeta.x * ViewSpeed;
			View.PitchAdd = -MyViewCtl.dragDeta.y * ViewSpeed;
		}
	}
}
