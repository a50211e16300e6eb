/*
 * Drives an objective panel with up to three rows, each with a background, target line, label and
 * check mark. Each Show overload restarts the panel tween and fills its rows. The two- and
 * three-row forms then call protectMode, and every form calls updateBack, so the game mode decides
 * whether the protect bar replaces the backgrounds and whether the back button appears. ShowCheck
 * and HideCheck toggle check marks afterwards, and ShowDeathInfo queues messages with Invoke.
 */
using UnityEngine;


public class AimBlackBoard : MonoBehaviour
{
	public GameObject[] Bg;
	public GameObject[] Target;
	public GameObject[] Check;
	public UILabel[] labelInfo;
	public UILabel protectName;
	public UISprite protectProgress;
	public GameObject protectObj;
	public GameObject backButton;

	private UITweener tween;

	private bool isHide = false;

	void Start()
	{
		this.tween = this.gameObject.GetComponent<UITweener>();
	}
	/// <summary>
	/// Bar is ratio times 190 wide and 12 high, so 0.5 gives 95; the ratio is not clamped.
	/// </summary>
	public void SetProtectProgress(float ratio)
	{
		int width = (int)(ratio * 190);
		this.protectProgress.SetDimensions(width,12);
	}

	/// <summary>
	/// Activates the panel before restarting the tween from its start, so every Show replays the
	/// entrance.
	/// </summary>
	private void ShowTween()
	{
		this.gameObject.active = true;
		if (this.tween != null)
		{
			this.tween.ResetToBeginning();
			this.tween.PlayForward();
		}
	}


	public void Show(string str)
	{
		ShowTween();
		Bg[0].SetActiveRecursively(true);
		Target[0].SetActiveRecursively(true);
		labelInfo[0].text = str;

		isHide = false;
		updateBack();
	}

	/// <summary>
	/// num is not read; Bg[0] is left as it was, and Check[0] is cleared so the row starts
	/// unchecked.
	/// </summary>
	public void Show(int num, string str0,string str1)
	{
		ShowTween();
		isHide = false;
		Target[0].SetActiveRecursively(true);
		labelInfo[0].text = str0;
		
		Bg[1].SetActiveRecursively(true);
		Target[1].SetActiveRecursively(true);
		Check[0].SetActiveRecursively(false);
		labelInfo[1].text = str1;
		
		protectMode ();
		updateBack ();
	}

	/// <summary>
	/// The back button is only ever switched on here, and not in Normal or Tutorial mode or when
	/// MainNum is 3.
	/// </summary>
	private void updateBack()
	{
		if(AppManager.Instance.ModeManager.ModeType == E_GameMode.Normal)
		{
			return;
		}
		if(AppManager.Instance.ModeManager.ModeType == E_GameMode.Tutorial)
		{
			return;
		}
		if (AppManager.Instance.ModeManager.MainNum != -1)
		{
			if (AppManager.Instance.ModeManager.MainNum == 3)
			{
				return;
			}
		}
		backButton.SetActiveRecursively (true);
	}

	/// <summary>
	/// Requires at least four Bg entries; the protect name depends on whether MainNum is -1.
	/// </summary>
	private void protectMode()
	{
		if ((AppManager.Instance.ModeManager.ModeType == E_GameMode.Attack) && (AppManager.Instance.ModeManager.IsProtect))
		{
			for (int i = 0; i < this.Bg.Length; i++)
			{
				Bg[i].SetActiveRecursively(false);
			}

			Bg[3].SetActiveRecursively(true);

			protectObj.SetActiveRecursively(true);
			if (AppManager.Instance.ModeManager.MainNum != -1)
			{
				protectName.text = "Wiky:";
			}
			else
			{
				protectName.text = "Wesler:";
			}
		}
	}

	public void Show(int num, string str0, string str1,string str2)
	{
		ShowTween();
		isHide = false;
		Target[0].SetActiveRecursively(true);
		labelInfo[0].text = str0;
		
		Target[1].SetActiveRecursively(true);
		Check[0].SetActiveRecursively(false);
		labelInfo[1].text = str1;
		
		Target[2].SetActiveRecursively(true);
		Check[1].SetActiveRecursively(false);
		Bg[2].SetActiveRecursively(true);
		labelInfo[2].text = str2;

		protectMode ();
		updateBack ();
	}

	/// <summary>
	/// isHide blocks ShowCheck until a Show overload clears it.
	/// </summary>
	public void Hide()
	{
		isHide = true;
		this.gameObject.SetActiveRecursively(false);
	}

	public void ShowCheck(int num)
	{
		// Ignored while timeScale is not 1, as when the vending dialog slows time.
		if (Time.timeScale != 1)
		{
			return;
		}
		if (isHide)
		{
			return;
		}

		if (!Check[num].active)
		{
			Check[num].SetActiveRecursively(true);
		}
	}

	 public void HideCheck(int num)
	{
		if (Check[num].active)
		{
			Check[num].SetActiveRecursively(false);
		}
	}

	private void ShowDeath()
	{
		string str = AppManager.Instance.DeathGroupType.ToString ();

		Show ("You are knocked down by [00FF00]" + str + "[-].");
	}

	private void ShowDeathNext()
	{
		Show ("Now restart at the campus clinic.");
	}

	/// <summary>
	/// Death text at 0.5 s, clinic text at 2.5 s, hide at 5 s; the Invoke strings must match the
	/// method names.
	/// </summary>
	public void ShowDeathInfo()
	{
		Invoke ("ShowDeath", 0.5f);
		Invoke ("ShowDeathNext", 2.5f);
		Invoke ("Hide", 5);

	}

	public void ShowQueryExitMission()
	{
		if(AppManager.Instance.ModeManager.SideNum != -1 || AppManager.Instance.ModeManager.MainNum != -1)
		{
			if (Player.Instance.Owner.IsAlive)
			{
				ShellManager.Instance.ShowDialogQuery(E_QuertyType.ExitMission,null);
			}
		}
		else if(AppManager.Instance.ModeManager.ClassNum != -1)
		{
			ShellManager.Instance.ShowDialogQuery(E_QuertyType.ExitBasketball,null);
		}
	}
}
