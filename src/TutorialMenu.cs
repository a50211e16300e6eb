using System;
using UnityEngine;

/// <summary>
/// Tutorial overlay: the pointing hands, each shown by the step it belongs to, and the HP and
/// violence-point highlights over a black backdrop whose click goes on. In the fight tutorial the
/// first hit taken holds time and points at dodge (hand 3); dodge moves on to disrupt (hand 4).
/// </summary>
public class TutorialMenu : MonoBehaviour
{
    public GameObject[] hand;
    public GameObject hp;
    public GameObject crim;
    public GameObject black;

    Action blackAction;

    public bool IsHandShow()
    {
        for (int i = 0; i < hand.Length; i++)
        {
            if (hand[i].active)
            {
                return true;
            }
        }
        return false;
    }

    public void HideHand()
    {
        for (int i = 0; i < hand.Length; i++)
        {
            hand[i].SetActiveRecursively(false);
        }
    }

    public void Hide()
    {
        HideHand();
        hp.SetActiveRecursively(false);
        crim.SetActiveRecursively(false);
        black.SetActiveRecursively(false);
        blackAction = null;
    }

    /// <summary>
    /// action runs on each click of the backdrop until Hide.
    /// </summary>
    public void ShowHp(Action action)
    {
        blackAction = action;
        black.SetActiveRecursively(true);
        hp.SetActiveRecursively(true);
    }

    public void BlackAction()
    {
        if (blackAction != null)
        {
            blackAction();
        }
    }

    /// <summary>
    /// The near-zero time scale is what UIPlaying.ButtonDodge takes for this step.
    /// </summary>
    public void ShowAttack()
    {
        Time.timeScale = 0.0001f;
        MonoInstance<UIPlaying>.Instance.SetButtonType(E_ButtonType.Dodge, true);
        hand[3].SetActiveRecursively(true);
    }

    public void ShowDisrupt()
    {
        hand[3].SetActiveRecursively(false);
        MonoInstance<UIPlaying>.Instance.SetButtonType(E_ButtonType.Disrupt, true);
        hand[4].SetActiveRecursively(true);
    }

    public void ShowEnd()
    {
        hand[4].SetActiveRecursively(false);
    }
}
