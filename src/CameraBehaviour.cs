using UnityEngine;

/// <summary>
/// The player's camera rig for GameCamera. The camera state follows what the player does: sling
/// aim view, a kiss, the basketball class; otherwise the camera takes the player's
/// CameraTargetPos child, turned about the player as the sling view turns, so the view follows the
/// desired rotation (the view drag) and not the body. IsInit tells GameCamera to jump there instead
/// of easing, once.
/// </summary>
public class CameraBehaviour : MonoBehaviour
{
	public Transform CameraOrigin { get; private set; }

	private AgentHuman Owner;
	private Transform DefaultTransform;
	private Vector3 DefaultPosition;
	private Quaternion DefaultRotation;
	private bool DefaultInit = true;
	private CameraState Current;
	private CameraStateSling Sling;
	private CameraStateKiss Kiss;
	private CameraStateBasketball Basketball;

	void Start()
	{
		Owner = GetComponent<AgentHuman>();
		CameraOrigin = Owner.TransformTarget;
		DefaultTransform = transform.Find("CameraTargetPos");
		DefaultPosition = DefaultTransform.localPosition;
		DefaultRotation = DefaultTransform.localRotation;
	}

	public Transform GetDesiredCameraTransform()
	{
		CameraState state = null;
		AgentHuman target = Owner.BlackBoard.Desires.MeleeTarget;
		if (Owner.BlackBoard.IsAimView)
		{
			state = Sling ?? (Sling = new CameraStateSling(Owner));
		}
		else if (target != null && target.BlackBoard.IsKiss)
		{
			state = Kiss ?? (Kiss = new CameraStateKiss(Owner));
		}
		else if (AppManager.Instance.ModeManager.ModeType == E_GameMode.Basketball)
		{
			state = Basketball ?? (Basketball = new CameraStateBasketball(Owner));
		}
		if (state != Current)
		{
			if (Current != null)
			{
				Current.Deactivate();
			}
			Current = state;
			if (Current != null)
			{
				Current.Activate(transform);
			}
		}
		if (Current != null)
		{
			return Current.GetDesiredCameraTransform();
		}
		DefaultTransform.localPosition = DefaultPosition;
		DefaultTransform.localRotation = DefaultRotation;
		DefaultTransform.RotateAround(transform.position, Vector3.up, Owner.BlackBoard.Desires.Rotation.eulerAngles.y - transform.eulerAngles.y);
		return DefaultTransform;
	}

	public bool IsInit()
	{
		return Current == null ? DefaultInit : Current.IsInit;
	}

	public void SetInit()
	{
		if (Current == null)
		{
			DefaultInit = false;
		}
		else
		{
			Current.IsInit = false;
		}
	}

	public bool IsSling()
	{
		return Current is CameraStateSling;
	}
}
