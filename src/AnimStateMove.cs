/*
 * Drives the player's locomotion each frame: Update eases blackboard Speed toward a target chosen
 * by game mode and boxing state, pushes it to the controller, and once per second counts sustained
 * running. HandleNewAction absorbs attack, injury, rest, aim, greet, kiss and provoke actions by
 * firing the matching controller trigger, succeeding them at once and reporting them handled.
 */
using UnityEngine;

public class AnimStateMove : AnimState
{
    /// <summary>
    /// addSpeed is a bonus read once per activation from the app's hat setting and added to the run
    /// target speed.
    /// </summary>
    private float addSpeed;
    private float MaxSpeed;
    private bool isRun;
    private float checkTime;

    public AnimStateMove(UnityEngine.Animation anims, AgentHuman owner, SageLibrary_GameController sage)
        : base(anims, owner, sage)
    {
    }

    public override void OnActivate(AgentAction action)
    {
        base.OnActivate(action);
        addSpeed = AppManager.Instance.GetHatSpeed();
    }

    public override void OnDeactivate()
    {
        base.OnDeactivate();
    }

    public override void Reset()
    {
        base.Reset();
    }

    public override void Update()
    {
        // While resting, Speed is forced to 0 and the controller is not updated this frame.
        if (Owner.BlackBoard.IsRest)
        {
            Owner.BlackBoard.Speed = 0f;
            return;
        }

        // With no input direction, Speed is left unchanged rather than decayed.
        if (Owner.BlackBoard.Desires.MoveDirection != Vector3.zero)
        {
            Owner.BlackBoard.MoveDir = Owner.BlackBoard.Desires.MoveDirection;
            if (AppManager.Instance.ModeManager.ModeType == E_GameMode.Run)
            {
                float smooth = 0f;
                // In Run mode the lerp factor is ten times larger above GlobeData.NorSpeed, so
                // speed settles much faster; with SpeedSmooth 5 at 60 fps, for example, it is
                // about 0.083 per frame below that speed and 0.83 above it.
                if (Owner.BlackBoard.Speed > GlobeData.NorSpeed)
                {
                    smooth = Owner.BlackBoard.BaseSetup.SpeedSmooth * Time.deltaTime * 10;   
                }
                else
                {
                    smooth = Owner.BlackBoard.BaseSetup.SpeedSmooth * Time.deltaTime;
                }
                Owner.BlackBoard.Speed = Mathf.Lerp(Owner.BlackBoard.Speed, Owner.BlackBoard.BaseSetup.MaxRunSpeed * Owner.BlackBoard.Desires.MoveSpeedModifier + addSpeed, smooth);
            }
            else if (Sage.isBoxing)
            {
                float speedSmooth = Owner.BlackBoard.BaseSetup.SpeedSmooth * Time.deltaTime;
                // Boxing caps the target at half of MaxWalkSpeed and also halves the smoothing.
                Owner.BlackBoard.Speed = Mathf.Lerp(Owner.BlackBoard.Speed, Owner.BlackBoard.BaseSetup.MaxWalkSpeed * 0.5f, speedSmooth * 0.5f);
            }
            else
            {
                float smooth = Owner.BlackBoard.BaseSetup.SpeedSmooth * Time.deltaTime;
                Owner.BlackBoard.Speed = Mathf.Lerp(Owner.BlackBoard.Speed, Owner.BlackBoard.BaseSetup.MaxRunSpeed * Owner.BlackBoard.Desires.MoveSpeedModifier + addSpeed, smooth);
            }
        }
        Sage.SetSpeed();

        checkTime += Time.deltaTime;

        // AddRun fires only when two consecutive one-second checks both see Speed above 4, then
        // once per further second while Speed stays above 4, so a burst shorter than that is not
        // counted.
        if (checkTime > 1f)
        {
            checkTime = 0f;
            if (Owner.BlackBoard.Speed > 4f)
            {
                if (isRun)
                {
                    AppManager.Instance.AddRun();
                }
                isRun = true;
            }
            else
            {
                isRun = false;
            }
        }
    }

    public override bool HandleNewAction(AgentAction action)
    {
        if (action is AgentActionMove)
        {
            // A repeated Move action restarts the state through SetFinished(false) and Initialize.
            SetFinished(false);
            Initialize(action);
            return true;
        }
        if (action is AgentActionAttack)
        {
            action.SetSuccess();
            Sage.TriggerAttack();
            return true;
        }
        if (action is AgentActionInjury)
        {
            action.SetSuccess();
            Sage.TriggerInjury();
            return true;
        }
        if (action is AgentActionRest)
        {
            action.SetSuccess();
            Sage.TriggerRest();
            return true;
        }
        if (action is AgentActionAimViewEnter)
        {
            action.SetSuccess();
            return true;
        }
        if (action is AgentActionAimViewLeave)
        {
            action.SetSuccess();
            return true;
        }
        if (action is AgentActionGreet)
        {
            Sage.Trigger_Hello();
            action.SetSuccess();
            return true;
        }
        if (action is AgentActionKiss)
        {
            Sage.Trigger_Kiss();
            action.SetSuccess();
            return true;
        }
        if (action is AgentActionProvoke)
        {
            Sage.Trigger_Provoke();
            action.SetSuccess();
            return true;
        }


        return false;

    }
}
