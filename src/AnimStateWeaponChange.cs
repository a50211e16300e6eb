/*
 * Performs a weapon switch as a short timed state: Initialize marks the current weapon busy,
 * updates the blackboard handler, saves the choice for persisted weapon types, stops or starts the
 * bat controller, sets per-weapon deadlines and finally switches weapons. Update releases once the
 * deadline passes; for ThrowPlayer it first has the interaction object catch the owner at 0.5 s of
 * 0.9 s. OnDeactivate succeeds the action.
 */
using UnityEngine;

public class AnimStateWeaponChange : AnimState 
{

    private AgentActionWeaponChange Action;
    /// <summary>
    /// Both times are absolute Time.timeSinceLevelLoad values, not durations.
    /// </summary>
    private float TimeToFinishState;
    private float TimeToCatchState;
    /// <summary>
    /// IsCatch makes the catch happen only once per activation.
    /// </summary>
    private bool IsCatch;

    public AnimStateWeaponChange(UnityEngine.Animation anims, AgentHuman owner, SageLibrary_GameController sage)
        : base(anims, owner, sage)
    {

    }

    public override void OnActivate(AgentAction action)
    {
        base.OnActivate(action);
    }

    public override void OnDeactivate()
    {
        base.OnDeactivate();
        Action.SetSuccess();
        Action = null;
    }

    protected override void Initialize(AgentAction action)
    {
        base.Initialize(action);
        Action = (action as AgentActionWeaponChange);
        // previousWeapon is read before SwitchWeapons, so ChangeHandler and the bat stop still see
        // the outgoing weapon.
        E_WeaponType previousWeapon = Owner.WeaponsComponent.CurrentWeapon;
        // SetBusy is applied to the outgoing weapon, since the switch has not happened yet.
        Owner.WeaponsComponent.GetCurrentWeapon().SetBusy(0.3f);
        IsCatch = false;
        Owner.BlackBoard.ChangeHandler(previousWeapon, Action.NewWeapon);

        #region 记录武器状态
        // Only Boxing, Sling and Bat are stored and saved to player data. ThrowPlayer is not
        // persisted.
        if (Action.NewWeapon == E_WeaponType.Boxing || Action.NewWeapon == E_WeaponType.Sling || Action.NewWeapon == E_WeaponType.Bat)
        {
            // The save runs on every change to one of these three types, even when the weapon
            // stays the same.
            AppManager.Instance.StoreManager.playerBaseData.WeaponType = Action.NewWeapon;
            AppManager.Instance.StoreManager.SavePositon();
        }
        // Only the bat needs teardown; the Boxing and Sling cases do nothing here.
        switch (previousWeapon)
        {
            case E_WeaponType.Boxing:
                break;
            case E_WeaponType.Bat:
                Sage.Stop_UseBatSM(0.2f);
                break;
            case E_WeaponType.Sling:
                break;
        }
        #endregion

        switch (Action.NewWeapon)
        {
            case E_WeaponType.Boxing:
                // Boxing, Bat and Sling all finish 0.1 s after the change.
                TimeToFinishState = 0.1f + Time.timeSinceLevelLoad;
                break;
            case E_WeaponType.Bat:
                Sage.Start_UseBatSM(0.2f);
                TimeToFinishState = 0.1f + Time.timeSinceLevelLoad;
                break;
            case E_WeaponType.Sling:
                TimeToFinishState = 0.1f + Time.timeSinceLevelLoad;
                break;
            case E_WeaponType.ThrowPlayer:
                // ThrowPlayer stops the owner, catches at +0.5 s and finishes at +0.9 s; starting
                // at 10.0, for example, the catch runs on the first frame after 10.5 and release
                // on the first frame after 10.9.
                Owner.BlackBoard.MoveDir = Vector3.zero;
                Owner.BlackBoard.Speed = 0f;
                TimeToCatchState = 0.5f + Time.timeSinceLevelLoad;
                TimeToFinishState = 0.9f + Time.timeSinceLevelLoad;
                Sage.Trigger_Pick();
                break;
        }

        Owner.WeaponsComponent.SwitchWeapons(Action.NewWeapon);
    }

    public override void Reset()
    {
        base.Reset();
    }

    public override void Update()
    {
        // Weapon types outside these four cases have no release check here.
        switch (Action.NewWeapon)
        {
            case E_WeaponType.Boxing:
                if (TimeToFinishState < Time.timeSinceLevelLoad)
                {
                    Release();
                }
                break;
            case E_WeaponType.Bat:
                if (TimeToFinishState < Time.timeSinceLevelLoad)
                {
                    Release();
                }
                break;
            case E_WeaponType.Sling:
                if (TimeToFinishState < Time.timeSinceLevelLoad)
                {
                    Release();
                }
                break;
            case E_WeaponType.ThrowPlayer:
                if (!IsCatch && TimeToCatchState < Time.timeSinceLevelLoad)
                {
                    IsCatch = true;
                    Owner.BlackBoard.Desires.InteractionObject.CatchObj(Owner);
                }
                if (TimeToFinishState < Time.timeSinceLevelLoad)
                {
                    Release();
                }
                break;
        }
    }

    public override bool HandleNewAction(AgentAction action)
    {
        return false;
    }

}
