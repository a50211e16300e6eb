/*
 * Moves a UI element through Inactive, BringIn, Active and Dismiss. It does this by playing two
 * groups of tweeners, chosen by tweenGroup number, and by switching child anchors and colliders to
 * match. BringIn and Dismiss start a group and set the state. Update then waits until no
 * Once-style tweener is enabled on an active object, moves Dismiss to Inactive or BringIn to
 * Active, and fires the matching callback. LateUpdate switches the component off once the state is
 * Inactive, and can deactivate the whole object. The Immediate variants, which Judge can also
 * select, snap a group to its end instead.
 */
using UnityEngine;

[AddComponentMenu("Scripts/UI/ControlStateController")]
public class ControlStateController : MonoBehaviour
{
    public enum ControlState
    {
        Inactive, BringIn, Active, Dismiss
    }
    /// <summary>
    /// Filled in Awake only when modifyActiveStateOfAnchors is set, and the anchor helpers read it
    /// under that same flag.
    /// </summary>
    UIAnchor[] anchors;

    public bool modifyActiveStateOfColliders = false;     // set to true if you want to enable/disable collider
    /// <summary>
    /// Stays null unless modifyActiveStateOfColliders is set, and then SetCollidersActive does
    /// nothing.
    /// </summary>
    Collider[] colliders;

    public bool modifyActiveStateOfTweeners = false; // set to true if you want to enable/disable tweener components          

    /// <summary>
    /// set to true if you want to find all tween in children
    /// </summary>
    public bool findTweenersInChildren = true;

    /// <summary>
    /// whether modify the active state of anchors
    /// </summary>
    public bool modifyActiveStateOfAnchors = true;   // whether modify the active state of anchors

    /// <summary>
    /// Tweeners whose tweenGroup equals this value make up the bring-in animation, and
    /// dismissTweenGroup picks the dismiss animation the same way.
    /// </summary>
    public int bringInTweenGroup = 2;
    public int dismissTweenGroup = 1;

    /// <summary>
    /// When true, Judge returns false, so BringIn and Dismiss always animate whatever the quality.
    /// </summary>
    public bool spicalState = false;

    /// <summary>
    /// The public entry points also call this directly when tweens is still null, because Unity
    /// runs Awake only after the object has been active.
    /// </summary>
    void Awake()
    {
        UITweener[] ownTweens = GetComponents<UITweener>();
        UITweener[] childTweens = null;
        if (findTweenersInChildren == true)
        {
            childTweens = GetComponentsInChildren<UITweener>(true);
        }
        // Sized to hold both lists; when findTweenersInChildren is off, childTweens stays null and
        // counts as zero.
        tweens = new UITweener[(ownTweens == null ? 0 : ownTweens.Length) + (childTweens == null ? 0 : childTweens.Length )];
        int i = 0;
        if (ownTweens != null)
        {
            for (int j = 0; j < ownTweens.Length; ++j)
            {
                tweens[i++] = ownTweens[j];
            }
        }
        if (childTweens != null)
        {
            for (int j = 0; j < childTweens.Length; ++j)
            {
                tweens[i++] = childTweens[j];
            }
        }

        // A new controller starts Inactive, so both animation groups stay switched off until
        // BringIn or Dismiss starts one.
        if (tweens != null && state == ControlState.Inactive)
        {
            foreach (UITweener tween in tweens)
            {
                if (tween != null && (tween.tweenGroup == bringInTweenGroup || tween.tweenGroup == dismissTweenGroup))
                {
                    tween.enabled = false;
                }
            }
        }

        // Update treats any enabled Once tweener as still running, so this check reports any
        // tweener in either group that uses another style.
        foreach (UITweener tween in tweens)
        {
            if (tween != null && (tween.tweenGroup == bringInTweenGroup || tween.tweenGroup == dismissTweenGroup))
            {
                if (tween.style != UITweener.Style.Once)
                {
                    Debug.LogError(" UI TWEEN Style is not set to ONCE. \n Tweener Object name =  " + tween.gameObject.name + " \n Root Game object name" + gameObject.name);
                }
            }
        }

        if (modifyActiveStateOfAnchors)
        {
            anchors = GetComponentsInChildren<UIAnchor>(true);
            //important for positioning
            for (int k = 0; k < anchors.Length; ++k)
            {
                // Awake and Start are called by hand so that anchors on inactive children are set
                // up now, not when Unity would first run them.
                anchors[k].Awake();
                anchors[k].Start();
            }
        }


        if (modifyActiveStateOfColliders)
        {
            colliders = GetComponentsInChildren<Collider>(true);
        }
    }

    /// <summary>
    /// Returns true, which means skip the animation, when spicalState is off and
    /// QualityManager.CurrentQuality is at or below Quality.High.
    /// </summary>
    private bool Judge()
    {
        if (spicalState == true)
        {
            return false;
        }
        else if (QualityManager.CurrentQuality <= Quality.High)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Acts only from Inactive or Dismiss, so repeated calls during bring-in or while Active are
    /// ignored.
    /// </summary>
    public void BringIn()
    {
        //performance
        if (Judge())
        {
            BringInImmediate();
            return;
        }

        if (Dismissed())
        {
            // Re-enabling the component lets Update and LateUpdate run again after LateUpdate
            // switched it off.
            this.enabled = true;

            if (modifyActiveStateOfTweeners)
            {
                gameObject.SetActiveRecursively(true);
            }

            if (tweens == null)
            {
                Awake();
            }

            //force the dismiss animation to end before the bring in animation
            if (state == ControlState.Dismiss)
            {
                DisableTweenGroup(dismissTweenGroup);
            }

            // Anchors stay off while the tween runs, and Update switches them back on when the
            // state reaches Active.
            StartTweenGroup(bringInTweenGroup);
            SetAnchorsActive(false);
            SetCollidersActive(true);
            state = ControlState.BringIn;
        }
    }

    public void BringInImmediate()
    {
        BringInImmediate(false);
    }

    /// <summary>
    /// Leaves the state at BringIn, not Active. With the group's tweeners disabled, the next Update
    /// finds nothing running, so it enables the anchors, sets Active and fires OnBringInComplete.
    /// </summary>
    public void BringInImmediate(bool refreshAnchors)
    {
        this.enabled = true;

        if (modifyActiveStateOfTweeners)
        {
            gameObject.SetActiveRecursively(true);
        }

        if (tweens == null)
        {
            Awake();
        }

        SnapTweenGroup(bringInTweenGroup);
        SetAnchorsActive(true);
        SetCollidersActive(true);

        if (refreshAnchors)
        {
            RefreshAnchors();
        }

        state = ControlState.BringIn;
    }

    /// <summary>
    /// Needs tweens filled by Awake. Each tweener in the group is reset and disabled, so Update no
    /// longer counts it as running.
    /// </summary>
    public void DisableTweenGroup(int tweenGroup)
    {
        for (int i = 0; i < tweens.Length; ++i)
        {
            if (tweens[i] != null && tweens[i].tweenGroup == tweenGroup)
            {
                if (tweens[i] != null) tweens[i].Reset();
                if (tweens[i] != null) tweens[i].enabled = false;
            }
        }
    }

    /// <summary>
    /// Acts only from BringIn or Active. When Judge returns true, the dismiss is snapped and
    /// completes within this call.
    /// </summary>
    public void Dismiss()
    {
        if (Judge())
        {
            DismissImmediate();
            return;
        }

        if (!Dismissed())
        {

            this.enabled = true;
            if (tweens == null)
            {
                Awake();
            }

            //force the bring in animation to end before the dismiss animation
            if (state == ControlState.BringIn)
            {
                DisableTweenGroup(bringInTweenGroup);
            }

            StartTweenGroup(dismissTweenGroup);
            SetAnchorsActive(false);
            // Colliders go off at the start of a dismiss, while a bring-in turns them on at its
            // start.
            SetCollidersActive(false);
            state = ControlState.Dismiss;
        }
    }

    public bool Dismissed()
    {
        return (state == ControlState.Dismiss || state == ControlState.Inactive);
    }

    /// <summary>
    /// Unlike BringInImmediate, this sets Inactive directly and fires OnDismissComplete before
    /// returning; LateUpdate then switches the component off.
    /// </summary>
    public void DismissImmediate()
    {
        this.enabled = true;
        if (tweens == null)
        {
            Awake();
        }

        SnapTweenGroup(dismissTweenGroup);
        SetAnchorsActive(false);
        SetCollidersActive(false);
        state = ControlState.Inactive;


        if (OnDismissComplete != null)
        {
            OnDismissComplete(this);
        }

    }

    /// <summary>
    /// The setter only writes the state and does not change tweens, anchors or colliders, and fires
    /// no callbacks.
    /// </summary>
    public ControlState State
    {
        get
        {
            return state;
        }
        set
        {
            state = value;
        }
    }

    /// <summary>
    /// init for those with initing states
    /// </summary>
    public void Init()
    {
        // Same set-up as BringInImmediate, except that no tween group is touched and the state is
        // left unchanged.
        this.enabled = true;
        if (modifyActiveStateOfTweeners)
        {
            gameObject.SetActiveRecursively(true);
        }

        if (tweens == null)
        {
            Awake();
        }

        SetAnchorsActive(true);
        // SendMessage calls the Update method of every component on this game object at once,
        // including this controller's, so a pending state change is applied within this call.
        SendMessage("Update", SendMessageOptions.DontRequireReceiver);
    }

    void LateUpdate() // LateUpdate is called by unity once per frame
    {
        // Unity runs LateUpdate after Update, so when Update has just moved Dismiss to Inactive,
        // the object is switched off in that same frame.
        if (this.state == ControlState.Inactive)
        {
            if (modifyActiveStateOfTweeners)
            {
                gameObject.SetActiveRecursively(false);
                if (gameObject.GetComponent<UIWidget>() != null)
                {
                    gameObject.GetComponent<UIWidget>().SetDirty();
                    // A widget left at alpha 0 is set back to 1 while the object is deactivated,
                    // so it is visible when reactivated.
                    if (gameObject.GetComponent<UIWidget>().alpha == 0)
                    {
                        gameObject.GetComponent<UIWidget>().alpha = 1;
                    }
                }
                if (gameObject.GetComponent<UIPanel>() != null)
                {
                    if (gameObject.GetComponent<UIPanel>().alpha == 0)
                    {
                        gameObject.GetComponent<UIPanel>().alpha = 1;
                    }
                    gameObject.GetComponent<UIPanel>().SetDirty();
                }
            }

            // Once the component is disabled, Update and LateUpdate stop until an entry point
            // enables it again.
            this.enabled = false;
        }
    }

    public System.Action<ControlStateController> OnBringInComplete;
    public System.Action<ControlStateController> OnDismissComplete;

    UITweener[] tweens;
    ControlState state = ControlState.Inactive;

    /// <summary>
    /// Used by BringInImmediate(true); it makes each anchor run its Update immediately.
    /// </summary>
    void RefreshAnchors()
    {
        if (modifyActiveStateOfAnchors)
        {
            foreach (UIAnchor anchor in anchors)
            {
                if (anchor != null)
                {
                    anchor.SendMessage("Update");
                }
            }
        }
    }

    void SetAnchorsActive(bool active)
    {
        if (modifyActiveStateOfAnchors)
        {
            foreach (UIAnchor anchor in anchors)
            {
                if (anchor != null)
                {
                    anchor.enabled = active;
                }
            }
        }
    }

    void SetCollidersActive(bool active)
    {
        if (colliders != null)
        {
            for (int i = 0; i < colliders.Length; ++i)
            {
                if (colliders[i] != null)
                {
                    colliders[i].enabled = active;
                }
            }
        }
    }

    /// <summary>
    /// Play(false) and Sample(1f, true) put each tweener at its end value. Disabling it then stops
    /// further updates and lets Update treat the group as finished.
    /// </summary>
    void SnapTweenGroup(int group)
    {
        foreach (UITweener tween in tweens)
        {
            if (tween != null && tween.tweenGroup == group)
            {
                tween.Play(false);
                tween.Sample(1f, true);
                tween.enabled = false;
            }
        }
    }

    /// <summary>
    /// Each tweener restarts from its beginning and plays forward, so a group that was cut off
    /// halfway replays in full.
    /// </summary>
    void StartTweenGroup(int group)
    {
        foreach (UITweener tween in tweens)
        {
            if (tween != null && tween.tweenGroup == group)
            {
                tween.ResetToBeginning();
                tween.Play(true);
            }
        }
    }

    void Update()
    {
        if (tweens != null)
        {
            // Scans every collected tweener, not just the two groups; any enabled Once tweener on
            // an active object holds the state where it is.
            bool activelyTweening = false;
            foreach (UITweener tween in tweens)
            {
                if (tween != null && tween.style == UITweener.Style.Once && tween.enabled && tween.gameObject.active)
                {
                    activelyTweening = true;
                    break;
                }
            }

            if (!activelyTweening)
            {
                if (state == ControlState.Dismiss)
                {
                    state = ControlState.Inactive;

                    if (OnDismissComplete != null)
                    {
                        OnDismissComplete(this);
                    }
                }
                else if (state == ControlState.BringIn)
                {
                    SetAnchorsActive(true);
                    state = ControlState.Active;
                    if (modifyActiveStateOfColliders)
                    {
                        SetCollidersActive(false);
                        SetCollidersActive(true);
                    }

                    // The parent panel or own widget is marked dirty only when a bring-in callback
                    // is set.
                    if (OnBringInComplete != null)
                    {

                        //force to update the panel
                        if (transform.parent != null && transform.parent.gameObject.GetComponent<UIPanel>() != null)
                        {
                            // A root object has no parent panel and falls to its own widget below.
                            transform.parent.gameObject.GetComponent<UIPanel>().SetDirty();
                        }
                        else if (GetComponent<UIWidget>() != null)
                        {
                            GetComponent<UIWidget>().SetDirty();
                        }
                        OnBringInComplete(this);
                    }
                }
            }
        }
    }
}
