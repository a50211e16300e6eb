/*
 * Each frame while a player exists, sizes the HUD health and crime bars from the player and crime
 * manager and pulses each bar with its tween under set conditions. The flag in each Show/Stop pair
 * restarts a tween only on entering the state and resets alpha to 1 on leaving it.
 */
using UnityEngine;


public class HpBlackBoard : MonoBehaviour
{
	public Transform playerSprite;
	public UISprite HpSprite;
	public UISprite AlarmSprite;
	public GameObject MainSprite;

	private int barHeight = 10;
	private int crimeBarLength = 196;
	private int hpBarLength = 338;
	private int barWidth;

	public UITweener hpTween;
	public UITweener crimTween;

	private bool IsShowHpTween = false;
	private bool IsShowCrimTween = false;

	private Vector3 camDir;

	void Start()
	{
		hpTween = HpSprite.GetComponent<UITweener>();
		crimTween = AlarmSprite.GetComponent<UITweener>();
	}
	private void ShowHpTween()
	{
		if (!IsShowHpTween)
		{
			IsShowHpTween = true;
			hpTween.enabled = true;
			hpTween.ResetToBeginning();
			hpTween.PlayForward();
		}
	}

	private void StopHpTween()
	{
		if (IsShowHpTween)
		{
			this.HpSprite.alpha = 1.0f;
			IsShowHpTween = false;
			hpTween.enabled = false;
		}
	}

	private void ShowCrimTween()
	{
		if (!IsShowCrimTween)
		{
			IsShowCrimTween = true;
			crimTween.enabled = true;
			crimTween.ResetToBeginning();
			crimTween.PlayForward();
		}
	}
	
	private void StopCrimTween()
	{
		if (IsShowCrimTween)
		{
			this.AlarmSprite.alpha = 1.0f;
			IsShowCrimTween = false;
			crimTween.enabled = false;
		}
	}
	
	private void Update()
	{

		if (Player.Instance != null)
		{
			// Health bar is HealthPercent times 338, at least 4 wide; 0.5 gives 169, and below 0.3
			// it flashes.
			barWidth = (int)(Player.Instance.Owner.HealthPercent * hpBarLength);
			if (barWidth < 4)
			{
				barWidth = 4;
			}
			HpSprite.SetDimensions(barWidth,barHeight);
			if (Player.Instance.Owner.HealthPercent < 0.3f)
			{
				ShowHpTween();
			}
			else
			{
				StopHpTween();
			}

			// Crime bar scales CrimeRatio/90 to 196 units; a width under 2 deactivates the alarm
			// sprite instead.
			barWidth = (int)(AppManager.Instance.CrimeManager.CrimeRatio/90 * crimeBarLength);
			if (barWidth < 2)
			{
				if (AlarmSprite.gameObject.active)
				{
					AlarmSprite.gameObject.active = false;
				}
			}
			else
			{
				if (!AlarmSprite.gameObject.active)
				{
					AlarmSprite.gameObject.active = true;
				}
			}
			AlarmSprite.SetDimensions(barWidth,barHeight);

			if (AppManager.Instance.CrimeManager.IsShowCrim())
			{
				ShowCrimTween();
			}
			else
			{
				StopCrimTween();
			}
		}
	}

	public void SetPlayer()
	{
		// Angle is desired yaw minus actual yaw: desired 90 and actual 30 give 360 - 30 - 270 =
		// 60.
		camDir.z = 360 - Player.Instance.Owner.Transform.rotation.eulerAngles.y - (360 - Player.Instance.Owner.BlackBoard.Desires.Rotation.eulerAngles.y);
		this.playerSprite.transform.localEulerAngles = this.camDir;
	}

	public void HideSomeSign()
	{
		MainSprite.SetActiveRecursively(false);
	}

	public void ShowSomeSign()
	{
		MainSprite.SetActiveRecursively(true);
	}
}
