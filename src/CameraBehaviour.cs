using UnityEngine;

/// <summary>
/// The player's camera rig for GameCamera. The camera state follows what the player does: sling
/// aim view, a kiss, the basketball class; otherwise the camera takes the player's
/// CameraTargetPos child. IsInit tells GameCamera to jump there instead of easing, once.
/// </summary>
public class CameraBehaviour : MonoBehaviour
{
	public Transform CameraOrigin { get; private set; }

	private AgentHuman Owner;
	private Transform DefaultTransform;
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
		return Current == null ? DefaultTransform : Current.GetDesiredCameraTransform();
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
